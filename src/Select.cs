/*
 * Wraps a select element on top of Input: the constructor sets the default tag to "select", the
 * properties read and write the element's script properties through ScriptHandler using names made
 * from InputProperties members, and the methods call the element's add and remove methods. Options
 * is built on first access and kept for later reads.
 */
namespace Scot
{
    public class Select : Input
    {
        /// <summary>
        /// Stays null until Options is first read.
        /// </summary>
        OptionCollection fOptions = null;

        public Select()
        {
            this.fDefaultTag = "select";
        }


        public OptionCollection Options
        {
            get
            {
                // Created once and then reused, so every read returns the same collection bound to
                // this select.
                if (fOptions == null)
                    fOptions = new OptionCollection(this);
                return fOptions;
            }
        }





        #region Properties

        public int Length
        {
            get
            {
                // The property name is the enum member's name as text; the object result is
                // unboxed, so it must hold an int or the cast throws.
                return (int)this.ScriptHandler.GetProperty(InputProperties.length.ToString(), typeof(int));
            }
            set
            {
                this.ScriptHandler.SetProperty(InputProperties.length.ToString(), value);
            }
        }

        public bool Multiple
        {
            get
            {
                return (bool)this.ScriptHandler.GetProperty(InputProperties.multiple.ToString(), typeof(bool));
            }
            set
            {
                this.ScriptHandler.SetProperty(InputProperties.multiple.ToString(), value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)this.ScriptHandler.GetProperty(InputProperties.selectedIndex.ToString(), typeof(int));
            }
            set
            {
                this.ScriptHandler.SetProperty(InputProperties.selectedIndex.ToString(), value);
            }
        }

        public int Size
        {
            get
            {
                return (int)this.ScriptHandler.GetProperty(InputProperties.size.ToString(), typeof(int));
            }
            set
            {
                this.ScriptHandler.SetProperty(InputProperties.size.ToString(), value);
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Calls the element's add method with the new option and the option it should go before.
        /// </summary>
        public void Add(Option option, Option before)
        {
            this.ScriptHandler.ExecuteMethod("add", option, before);
        }
        public void Add(Option option)
        {
            this.ScriptHandler.ExecuteMethod("add", option, null);
        }
        public void Remove(Option option)
        {
            this.ScriptHandler.ExecuteMethod("remove", option);
        }

        #endregion




    }
}
