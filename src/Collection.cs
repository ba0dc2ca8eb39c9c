/*
 * Wraps a list-valued property or method result of a script-side object as a lazily filled list of
 * typed wrappers. The indexer builds wrappers on demand through CreateElement and caches them,
 * while Length asks ScriptHandler for the count on each read. The enumerator takes that count once
 * and walks the indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Scot
{
  public class Collection<T> : IEnumerable<T>
  {
    Node Parent;

    List<T> Initialized = new List<T>();

    string Property;

    public Collection(Node parent, string property)
    {
      Parent = parent;
      Property = property;
    }

    public Collection(Node parent, string method, params object[] parameters)
    {
      Parent = parent;
      // The expression becomes the method name followed by its formatted parameters in
      // parentheses, so indexing and length read from the call's result.
      Property = String.Format("{0}({1})", method, ScriptHandler.GetParamList(parameters));
    }

    public T this[int ix]
    {
      get
      {
        // Fills every gap up to ix, so asking for index 3 first creates wrappers for 0 to 3 and
        // caches all four.
        while (ix >= Initialized.Count)
        {
          Initialized.Add(CreateElement(Initialized.Count));
        }
        return Initialized[ix];
      }
    }
    protected virtual T CreateElement(int ix)
    {
      // T must be a Node type with a public parameterless constructor, or the cast fails.
      Node result = (Node)typeof(T).GetConstructor(new Type[] { }).Invoke(new object[] { });
      result.ScriptHandler.Reference = Parent.ScriptHandler.GetPropertyArray(Property, ix);
      result.Document = Parent.Document;
      return (T)(object)result;
    }

    public virtual int Length
    {
      get
      {
        return Parent.ScriptHandler.GetProperty<Int32>(Property + ".length");
      }
    }

    public IEnumerator<T> GetEnumerator()
    {
      return new Enumerator(this, Length);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    class Enumerator : IEnumerator<T>
    {
      int i;
      Collection<T> Owner;
      int Max;
      public Enumerator(Collection<T> owner, int max)
      {
        this.Max = max;
        this.Owner = owner;
        i = -1;
      }

      object System.Collections.IEnumerator.Current
      {
        get { return Owner[i]; }
      }

      T IEnumerator<T>.Current
      {
        get { return (T)((System.Collections.IEnumerator)this).Current; }
      }

      public bool MoveNext()
      {
        return (++i) < Max;
      }

      public void Reset()
      {
        i = -1;
      }

      public void Dispose()
      {
      }
    }
  }
}
