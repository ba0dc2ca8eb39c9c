/*
 * Presents a select's options as a sequence of Option wrappers. The indexer builds wrappers lazily
 * and keeps them for reuse. Count asks the browser for options.length on every call. Enumeration
 * takes Count once and then goes through the indexer, so each wrapper is built only when it is
 * first visited.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Scot
	{
	public class OptionCollection : IEnumerable<Option>
		{									// Represents the options in a comboBox
		Select Host;
		List<Option> Options = new List<Option>();

		public OptionCollection(Select select)
			{
			Host = select;
			}

		public Option this[int index]
			{
			get
				{
				// Every missing slot up to the requested index is filled. For example, asking for
				// index 3 with one wrapper held adds wrappers for 1, 2 and 3. The browser's length
				// is not checked here.
				while (Options.Count <= index)
					Options.Add(new Option(Host, Options.Count));
				return Options[index];

				}
			}

		public int Count
			{
			get
				{
				int count;
				// A reply that does not parse as an integer gives 0.
				if (int.TryParse(Host.ScriptHandler.GetProperty("options.length"), out count)) return count;
				return 0;
				}
			}

		public Option Add(string text)
			{
			// The element is created in the browser through CreateElement, then handed to
			// Host.Add. The wrapper is not put into Options.
			Option o = Host.Document.CreateElement<Option>();
			o.Text = text;
			String name = o.Text;
			Host.Add(o);
			return o;
			}

		public IEnumerator<Option> GetEnumerator()
			{
			return new Enumerator(this, Count);
			}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
			return this.GetEnumerator();
			}
		private class Enumerator : IEnumerator<Option>
			{
			private int i = -1;
			private OptionCollection Owner;

			/// <summary>
			/// Max is fixed when enumeration starts, so options added during a loop are not
			/// visited.
			/// </summary>
			private int Max;	

			public Enumerator(OptionCollection owner, int max)
				{
				Max = max;
				Owner = owner;
				}

			object System.Collections.IEnumerator.Current
				{
				get
					{
					return Owner[i];
					}
				}
				Option IEnumerator<Option>.Current
                    {
                    get 
                        {
                        return (Option)((System.Collections.IEnumerator)this).Current;
                        }
                    }

				bool System.Collections.IEnumerator.MoveNext()
				{
				return ++i < Max;
				}

			void System.Collections.IEnumerator.Reset()
				{
				i = -1;
				}

			void IDisposable.Dispose()
				{
				}
			}
		}
	}
