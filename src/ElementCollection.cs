/*
 * Keeps the elements a document has created, in insertion order, and finds them by id with a
 * linear, case-sensitive scan. The two-key indexer gets or creates: a stored element of the right
 * type is returned, otherwise it is replaced by a new instance of the requested type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Scot
{
	public class ElementCollection : IEnumerable<Element>
	{
		private Document Document;
		private List<Element> Initialized = new List<Element>();

		public ElementCollection(Document document)
		{
			Document = document;
		}

		public Element this[string id]
		{
			get { return this[id, typeof(Element)]; }
		}
		public Element this[string id, Type type]
		{
			get
			{
				Element res = Get(id);
				if (res != null && type.IsAssignableFrom(res.GetType()))
					return res;
				if (res != null)
					Remove(res);
				// The requested type needs a public parameterless constructor; asking for id "ok"
				// as InputText while "ok" is stored as a plain Element drops the old one and
				// builds an InputText.
				res = (Element)type.GetConstructor(new Type[] { }).Invoke(new object[] { });
				res.Document = Document;
				res.Id = id;
				Initialized.Add(res);
				return res;
			}
		}

		public IEnumerator<Element> GetEnumerator()
		{
			return Initialized.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public Element Get(string id)
		{
			foreach (Element element in Initialized)
			{
				if (string.Compare(id, element.Id) == 0)
					return element;
			}

			return null;
		}

		public void Add(Element element)
		{
			// Elements without an id, or with an id already stored, are ignored without error.
			if (string.IsNullOrEmpty(element.Id))
				return;
			if (Get(element.Id) != null)
				return;
			Initialized.Add(element);
		}

		public void Remove(Element element)
		{
			Initialized.Remove(element);
		}

		public bool IsExist(string id)
		{
			return !(Get(id) == null);
		}
	}
}
