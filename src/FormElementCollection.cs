using System;
using System.Collections.Generic;
using System.Threading;

namespace Scot
{
  /// <summary>
  /// Enumerable view of a form's elements; Count is asked of the page through the GetCount handler
  /// each time it is read.
  /// </summary>
  public class FormElementCollection: IEnumerable<Element>
  {
    List<Element> fElements = new List<Element>();
    private GetCount ax;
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
        // Throws if no GetCount handler has been added.
        return ax.Invoke();
      }
    }

    public event GetCount GetCount
    {
      // Lock-free add: it retries until no other thread changed the delegate between the read and
      // the swap.
      add
      {
        GetCount temp = ax;
        GetCount previous;
        do
        {
          previous = temp;
          GetCount combined = (GetCount)Delegate.Combine(previous, value);
          temp = Interlocked.CompareExchange(ref ax, combined, previous);
        }
        while (!ReferenceEquals(temp, previous));
      }
      remove
      {
        GetCount temp = ax;
        GetCount previous;
        do
        {
          previous = temp;
          GetCount removed = (GetCount)Delegate.Remove(previous, value);
          temp = Interlocked.CompareExchange(ref ax, removed, previous);
        }
        while (!ReferenceEquals(temp, previous));
      }
    }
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
