/*
 * Wraps a browser option element. Each property reads or writes the matching script property
 * through ScriptHandler on every access, so nothing is cached on this side. The parameterless
 * constructor serves CreateElement. The other constructor binds to an option that already exists
 * inside a select.
 */
using System;

namespace Scot
	{
	// This represents a single option in a select list
	public class Option : Input
		{
		public Option()
			{
			ScriptHandler = new ScriptHandler(this);
			fDefaultTag = "option";
			}

		/// <summary>
		/// For index 2 the reference becomes the select's reference plus ".options[2]". The
		/// Document is taken from the select so that later calls reach the same page.
		/// </summary>
		public Option(Select select, int index) : base()
			{
			ScriptHandler = new ScriptHandler(this, select.ScriptHandler.Reference + String.Format(".options[{0}]", index));
			fDefaultTag = "option";
			Document = select.Document;
			}

		public override string Type
			{
			get
				{
				return "option";
				}
			}

		public bool DefaultSelect
			{
			get
				{
				return ScriptHandler.GetProperty<bool>(InputProperties.defaultSelected.ToString());
				}
			set
				{
				ScriptHandler.SetProperty(InputProperties.defaultSelected.ToString(), value);
				}
			}

		public int Index
			{
			get
				{
				return (int)ScriptHandler.GetProperty(InputProperties.index.ToString(), typeof(int));
				}
			set
				{
				ScriptHandler.SetProperty(InputProperties.index.ToString(), value);
				}
			}

		public bool Selected
			{
			get
				{
				return (bool)ScriptHandler.GetProperty(InputProperties.selected.ToString(), typeof(bool));
				}
			set
				{
				ScriptHandler.SetProperty(InputProperties.selected.ToString(), value);
				}
			}

		public override string Text
			{
			get
				{
				return ScriptHandler.GetProperty(InputProperties.text.ToString());
				}
			set
				{
				ScriptHandler.SetProperty(InputProperties.text.ToString(), value);
				}
			}
		}
	}
