/*
 * Exposes an anchor's attributes as string properties. Each property reads and writes one
 * attribute through the indexer inherited from Element, using a fixed attribute name;
 * HrefLangCharset maps to the hreflang attribute. No property converts or checks values, so what
 * an unset attribute reads as is decided by that indexer.
 */
namespace Scot
{
  public class Anchor:Element
  {
    public string Charset
    {
      get { return this["charset"]; }
      set { this["charset"] = value; }
    }
    public string Href
    {
      get { return this["href"]; }
      set { this["href"] = value; }
    }
    public string HrefLangCharset
    {
      get { return this["hreflang"]; }
      set { this["hreflang"] = value; }
    }
    public string Name
    {
      get { return this["name"]; }
      set { this["name"] = value; }
    }
    public string Rel
    {
      get { return this["rel"]; }
      set { this["rel"] = value; }
    }
    public string Rev
    {
      get { return this["rev"]; }
      set { this["rev"] = value; }
    }
    public string Target
    {
      get { return this["target"]; }
      set { this["target"] = value; }
    }
    public string Type
    {
      get { return this["type"]; }
      set { this["type"] = value; }
    }
  }
}
