/*
 * Multi-line text input that creates a textarea tag and reads and writes its rows property through
 * the script handler.
 */
namespace Scot {
    /// <summary>
    /// Multi-lined text input.
    /// </summary>
    public class TextArea : InputText {

        public TextArea() : base() {
            fDefaultTag = "textarea";
        }

        public int Rows {
            get {
                return ScriptHandler.GetProperty<int>(InputProperties.rows.ToString());
            }
            set {
                ScriptHandler.SetProperty(InputProperties.rows.ToString(), value);
            }
        }

        /// <summary>
        /// Empty override: nothing runs after creation.
        /// </summary>
        public override void OnAfterCreation() {
        }
   }
} // Namespace Scot
