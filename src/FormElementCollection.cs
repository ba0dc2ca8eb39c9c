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
    List<Option> fElements = new List<Option>();
    private GetCount ax;
    private Element Host;
    public FormElementCollection(Element host)
    {
      Host = host;
    }

    public Element this[int index]
    {
      get { return fElements[index]; }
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
      int i;
      int max = 0;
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
        // Compares against the field max, which is always 0, not against Max, the count passed in.
        return i++ < max;
      }

      void System.Collections.IEnumerator.Reset()
      {
        i = -1;
      }

      void IDisposable.Dispose() { }
    }
  }
}
