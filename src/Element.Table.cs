/*
 * Wraps a script-side table, its rows and their cells as typed elements addressed by position.
 * Table.Rows builds a RowCollection, whose indexer creates Row wrappers with references ending in
 * .rows[index]. Each Row's Cells does the same with .cells[index]. Both collections cache wrappers
 * by index, read their counts from the rows.length and cells.length properties, and enumerate up
 * to the count taken at the start. Table's other members forward caption, head, foot and row
 * operations to named script methods and properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scot
{
  public class Row : Element
  {
    public Row()
      : base()
    {
      fDefaultTag = "tr";
    }

    public Row(Table table, int index):base()
    {
      // Builds the reference by appending .rows[index] to the table's own, so index 2 yields a
      // reference ending in .rows[2].
      ScriptHandler = new ScriptHandler(this, table.ScriptHandler.Reference + String.Format(".rows[{0}]",index));
      fDefaultTag = "tr";
      Document = table.Document;
    }

    CellCollection fCells = null;
    public CellCollection Cells
    {
      get
      {
        // Created on first access and reused, so the cell wrappers cached inside it persist
        // between reads.
        if (fCells == null)
          fCells = new CellCollection(this);
        return fCells;
      }
    }
  }

  public class RowCollection : IEnumerable<Row>
  {
    List<Row> fElements = new List<Row>();

    Table Host;
    public RowCollection(Table host)
    {
      Host = host;
    }

    public Row this[int index]
    {
      get
      {
        // Creates wrappers for every missing position up to index, each built with its own
        // position, so a first request for row 3 builds rows 0 to 3.
        while (fElements.Count <= index)
          fElements.Add(new Row(Host, fElements.Count));
        return fElements[index];
      }
    }

    public event GetCount GetCount;

    public int Length
    {
      get
      {
        int result;
        // Parses the rows.length text; anything that is not an integer counts as 0, and
        // enumeration then yields nothing.
        if (Int32.TryParse(Host.ScriptHandler.GetProperty("rows.length"), out result))
          return result;
        else
          return 0;
      }
    }

    public IEnumerator<Row> GetEnumerator()
    {
      // The count is fetched once here; rows added or removed during the loop do not change how
      // many steps it takes.
      return new Enumerator(this, Length);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    class Enumerator : IEnumerator<Row>
    {
      int i;
      RowCollection Owner;
      int Max;
      public Enumerator(RowCollection owner, int max)
      {
        this.Max = max;
        this.Owner = owner;
        i = -1;
      }

      object System.Collections.IEnumerator.Current
      {
        get { return Owner[i]; }
      }

      Row IEnumerator<Row>.Current
      {
        get { return (Row)((System.Collections.IEnumerator)this).Current; }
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

  public class Cell : Element
  {
    public Cell()
      : base()
    {
      fDefaultTag = "td";
    }

    public Cell(Element parent, int index)
      : base()
    {
      // The host element's reference plus .cells[index]; Document is copied from the host so the
      // cell shares its document.
      ScriptHandler = new ScriptHandler(this, parent.ScriptHandler.Reference + String.Format(".cells[{0}]", index));
      fDefaultTag = "td";
      Document = parent.Document;
    }
  }

  public class CellCollection : IEnumerable<Cell>
  {
    List<Cell> fElements = new List<Cell>();

    Element Host;

    public CellCollection(Element host)
    {
      Host = host;
    }

    public Cell this[int index]
    {
      get
      {
        while (fElements.Count <= index)
          fElements.Add(new Cell(Host, fElements.Count));
        return fElements[index];
      }
    }

    public int Count
    {
      get
      {
        int result;
        // Same parsing rule as RowCollection.Length: text that is not an integer gives 0.
        if (Int32.TryParse(Host.ScriptHandler.GetProperty("cells.length"), out result))
          return result;
        else
          return 0;
      }
    }

    public event GetCount GetCount;
    public IEnumerator<Cell> GetEnumerator()
    {
      return new Enumerator(this, Count);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }


    class Enumerator : IEnumerator<Cell>
    {
      int i;
      CellCollection Owner;
      int Max;
      public Enumerator(CellCollection owner, int max)
      {
        this.Max = max;
        this.Owner = owner;
        i = -1;
      }

      object System.Collections.IEnumerator.Current
      {
        get { return Owner[i]; }
      }

      Cell IEnumerator<Cell>.Current
      {
        get { return (Cell)((System.Collections.IEnumerator)this).Current; }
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


  public class Table : Element
  {
    RowCollection fRows;
    public RowCollection Rows
    {
      get
      {
        if (fRows == null)
          fRows = new RowCollection(this);
        return fRows;
      }
    }

    public Element Caption
    {
      get
      {
        // Each read builds a fresh Element from the reference plus .caption; unlike Rows, nothing
        // is cached, and TFoot and THead work the same way.
        return new Element(ScriptHandler.Reference + ".caption") { Document = Document };
      }
      set
      {
        ScriptHandler.SetProperty("caption", value);
      }
    }



    public string CellPadding
    {
      get
      {
        return ScriptHandler.GetProperty("cellPadding");
      }
      set
      {
        ScriptHandler.SetProperty("cellPadding", value);
      }
    }

    public string CellSpacing
    {
      get
      {
        return ScriptHandler.GetProperty("cellSpacing");
      }
      set
      {
        ScriptHandler.SetProperty("cellSpacing", value);
      }
    }


    public string Frame
    {
      get
      {
        return ScriptHandler.GetProperty("frame");
      }
      set
      {
        ScriptHandler.SetProperty("frame", value);
      }
    }

    public string AcceptCharset
    {
      get
      {
        return ScriptHandler.GetProperty("rules");
      }
      set
      {
        ScriptHandler.SetProperty("rules", value);
      }
    }


    public string Summary
    {
      get
      {
        return ScriptHandler.GetProperty("summary");
      }
      set
      {
        ScriptHandler.SetProperty("summary", value);
      }
    }

    public Element TFoot
    {
      get
      {
        return new Element(ScriptHandler.Reference + ".tFoot") { Document = Document };
      }
      set
      {
        ScriptHandler.SetProperty("tFoot", value);
      }
    }

    public Element THead
    {
      get
      {
        return new Element(ScriptHandler.Reference + ".tHead") { Document = Document };
      }
      set
      {
        ScriptHandler.SetProperty("tHead", value);
      }
    }


    public Element CreateCaption()
    {
      // Document is set on the new wrapper first, then Create runs the table's createCaption
      // method for it, and OnAfterCreation follows; CreateTFoot and CreateTHead keep this order.
      Element obj = new Element();
      obj.Document = Document;
      obj.ScriptHandler.Create(this, "createCaption");
      obj.OnAfterCreation();
      return obj;
    }

    public Element CreateTFoot()
    {
      Element obj = new Element();
      obj.Document = Document;
      obj.ScriptHandler.Create(this, "createTFoot");
      obj.OnAfterCreation();
      return obj;
    }

    public Element CreateTHead()
    {
      Element obj = new Element();
      obj.Document = Document;
      obj.ScriptHandler.Create(this, "createTHead");
      obj.OnAfterCreation();
      return obj;
    }

    public void DeleteCaption()
    {
      ScriptHandler.ExecuteMethod("deleteCaption");
    }

    public void DeleteRow(int index)
    {
      // Rows caches wrappers whose references hold fixed positions such as .rows[1]; a deletion
      // shifts which row sits at each position while those strings stay the same, and insertRow
      // shifts positions likewise.
      ScriptHandler.ExecuteMethod("deleteRow", index);
    }

    public void DeleteTFoot()
    {
      ScriptHandler.ExecuteMethod("deleteTFoot");
    }

    public void DeleteTHead()
    {
      ScriptHandler.ExecuteMethod("deleteTHead");
    }

    public void insertRow(int index)
    {
      ScriptHandler.ExecuteMethod("insertRow", index);
    }
  }
}
