/*
 * Builds a page of a text box, a button labelled Greet and an empty paragraph once the browser
 * connects, then on each click of the button reads the box and writes a reply into the paragraph.
 */
using Scot;

namespace Hello
{
    /// <summary>
    /// The page "index": a name, a button and a greeting.
    /// </summary>
    public class Index : Document
    {
        private InputText Name;
        private Element Output;

        protected override void OnConnect()
        {
            Name = CreateElement<InputText>();
            InputButton button = CreateElement<InputButton>();
            button.Value = "Greet";
            button.OnClick += Greet;
            Output = CreateElement<Element>("p");
            Body.AppendChild(Name);
            Body.AppendChild(button);
            Body.AppendChild(Output);
        }

        private void Greet(object sender, JsInputEventArgs e)
        {
            string name = Name.Value;
            // An empty box gives the prompt to type a name; "Ada" gives "Hello, Ada!".
            Output.Text = name.Length == 0 ? "Type your name first." : "Hello, " + name + "!";
        }
    }
}
