/*
 * Lists a form's elements as Element wrappers, each bound to a host.elements[n] script expression
 * built by the host's ScriptHandler. Wrappers are created on first access and cached by position,
 * so repeated reads of one index return the same object. The count is never stored: Count calls
 * the GetCount event, which InputForm wires to its Length property. Enumeration reads Count once
 * when it starts and then walks the indexes through the indexer.
 */
using System;
using System.Collections.Generic;

namespace Scot
{
  public class FormElementCollection: IEnumerable<Element>
  {
    List<Element> fElements = new List<Element>();
    private Element Host;
    public FormElementCollection(Element host)
    {
      Host = host;
    }

    public Element this[int index]
    {
      get
      {
        // Wrappers over the form's elements are made on demand up to index, as RowCollection does.
        while (fElements.Count <= index)
        {
          // The new wrapper takes the host's Document, so its script runs in the same document as
          // the form.
          Element element = new Element(Host.ScriptHandler.GetPropertyArray("elements", fElements.Count));
          element.Document = Host.Document;
          fElements.Add(element);
        }
        return fElements[index];
      }
    }

    public int Count
    {
      get
      {
        return GetCount.Invoke();
      }
    }

    public event GetCount GetCount;
    public IEnumerator<Element> GetEnumerator()
    {
      return new Enumerator(this, Count);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    class Enumerator : IEnumerator<Element>
    {
      int i = -1;
      FormElementCollection Owner;
      int Max;
      public Enumerator(FormElementCollection owner, int max)
      {
        Max = max;
        Owner = owner;
      }

      object System.Collections.IEnumerator.Current
      {
        get { return Owner[i]; }
      }

      Element IEnumerator<Element>.Current { get { return (Element)((System.Collections.IEnumerator)this).Current; } }

      bool System.Collections.IEnumerator.MoveNext()
      {
        // Max was fixed when the enumerator was made, so elements added to the form later are not
        // visited.
        return ++i < Max;
      }

      void System.Collections.IEnumerator.Reset()
      {
        i = -1;
      }

      void IDisposable.Dispose() { }
    }
  }
}
