/*
 * Builds JavaScript source text for one script-side object and sends it through the document's
 * Eval. Property writes, method calls and event hookups are sent without waiting. Reads tag each
 * request with a fresh A:xxxx: key, have the script send that key plus the value back over
 * AppSocket, and block in WaitResponce until the reply with that key arrives or the timeout
 * passes. The reference expression names the target object: a getElementById call once Id is set,
 * or a numbered global variable after Create. ToHtmlValue and FromHtmlValue convert between .NET
 * values and script literals or reply text.
 */
using System;
using System.Globalization;

namespace Scot
{
  public class ScriptHandler
  {
    private string fId;
    private JSobject Control;
    /// <summary>
    /// Waiting limit for ordinary reads; ExecuteBlockingFunction waits up to InactivityTimeout
    /// instead.
    /// </summary>
    public static TimeSpan Timeout = TimeSpan.FromSeconds(3);
    public static TimeSpan InactivityTimeout = TimeSpan.FromMinutes(3);
    /// <summary>
    /// Reply prefixes; the E: text also appears literally inside the RaiseEvent template, so the
    /// two must change together.
    /// </summary>
    public static string Event = "E:";
    public static string Fail = "F:";
    public static string Exexption = "X:";
    /// <summary>
    /// Placeholders: 0 target reference, 1 event name, 2 raw parameter list, 3 EventId, 4 event
    /// name again, 5 text placed right after the quoted key inside ScotSn's argument list, 6
    /// arguments of the inner call.
    /// </summary>
    protected static string RaiseEvent = "{0}.{1}=Function({2}\"ScotSn('E:{3}.{4}:'{5})({6})\");";
    /// <summary>
    /// Sends the reply key immediately followed by the value's string form, so WaitResponce can
    /// pick the reply out by its key.
    /// </summary>
    protected static string QueryValue = "AppSocket.send(\"{0}\"+{1}.toString());";
    protected static string QueryPropertyValue = "AppSocket.send(\"{0}\"+{1}.{2}.toString());";
    protected static string GetPropertyRef = "{0}.{1}";
    protected static string SetRefValue = "{0}={1}";
    protected static string SetPropertyValue = "{0}.{1}={2}";
    protected static string SetFunction = "{0}.{1}({2});";
    /// <summary>
    /// The expression runs once, into a local; a null result is sent as an empty string, so a null
    /// function result reads back the same as an empty one.
    /// </summary>
    protected static string GetAnswer = "(function(v){{AppSocket.send(\"{0}\"+(null==v?\"\":v.toString()));}})({1});";
    protected static string GetFunctionValue = "{0}.{1}({2})";
    /// <summary>
    /// Once Id is set, every script touching this object looks the element up by id each time it
    /// runs.
    /// </summary>
    protected static string SetIdRef = "document.getElementById(\"{0}\")";
    protected static string CreateElement2Gvar = "{0}={1}.{2}({3});";
    protected static string CreateNewElement = "document.createElement({0})";
    /// <summary>
    /// Prefix for the numbered globals made by Create, such as window.dNmCvR1; DeleteVar deletes
    /// only references that carry this prefix.
    /// </summary>
    protected static string GlobalVar = "window.dNmCvR";
    protected static string Delete = "delete {0};";
    protected static string PropertyArray = "{0}.{1}[{2}]";

    private string fReference = "";
    /// <summary>
    /// Shared by all handlers: read keys count up from 100 (A:0064:), and when the counter is
    /// already 30001 the key is 1000 (A:03e8:) with the counter reset to 1001, so keys stay four
    /// hex digits.
    /// </summary>
    private static int ResultIx = 100;
    private string fEventId=null;
    /// <summary>
    /// Shared source of event ids, starting at 100.
    /// </summary>
    private static int EventIx = 100;
    /// <summary>
    /// Pre-incremented in Create, so the first global made is window.dNmCvR1.
    /// </summary>
    private static int VarIx = 0;

    /// <summary>
    /// The reference stays empty until Reference, Id or Create sets it.
    /// </summary>
    public ScriptHandler(JSobject node)
    {
      Control = node;
    }

    public ScriptHandler(JSobject node, string reference)
    {
      Control = node;
      fReference = reference;
    }

    public string EventId
    {
      // The id is assigned on first read and then kept, so every event hooked through this handler
      // uses one id; the first id ever handed out is 64, the hex form of 100.
      get { return fEventId ?? (fEventId = (EventIx++).ToString("X")); }
    }

    /// <summary>
    /// Reads the referenced value itself rather than one of its properties; the key format and wrap
    /// are the same as in GetProperty.
    /// </summary>
    public string GetValue()
    {
      string result = "A:{0:x4}:";
      result = string.Format(result, ResultIx <= 30000 ? ResultIx++ : (ResultIx = 1001) - 1);
      Control.Document.Eval(string.Format(QueryValue, result, Reference));
      return Control.Document.WaitResponce(result, Timeout, false);
    }

    /// <summary>
    /// Sends an assignment of the ToHtmlValue literal to the reference expression, such as
    /// Reference=1.5, without waiting for a reply.
    /// </summary>
    public void SetValue(object value)
    {
      Control.Document.Eval(string.Format(SetRefValue,
        Reference,
        ToHtmlValue(value)
        ));
    }

    /// <summary>
    /// Conversion follows FromHtmlValue&lt;T&gt;: strings pass through, Color goes through
    /// HTMLConvert and any other type goes through Convert.ChangeType.
    /// </summary>
    public T GetValue<T>()
    {
      return FromHtmlValue<T>(GetValue());
    }

    /// <summary>
    /// When the wrapper is collected, the global variable this handler created is removed on the
    /// script side.
    /// </summary>
    ~ScriptHandler()
    {
      DeleteVar();
    }
    /// <summary>
    /// References built from Id or passed to the constructor are left alone; only globals named by
    /// Create are deleted.
    /// </summary>
    private void DeleteVar()
    {
      if (Reference.StartsWith(GlobalVar))
        Control.Document.Eval(string.Format(Delete, Reference));
    }

    /// <summary>
    /// Sends window.dNmCvRn = creatorReference.method(params), with each call taking the next
    /// number, and makes that global this handler's reference.
    /// </summary>
    public void Create(JSobject creator, string method, params object[] param)
    {
      fReference = GlobalVar + ++VarIx;
      Control.Document.Eval(string.Format(CreateElement2Gvar,
        Reference,
        creator.ScriptHandler.Reference,
        method,
        GetParamList(param)
        ));
    }

    /// <summary>
    /// Only builds expression text, such as document.createElement("div") for tag div; nothing is
    /// evaluated.
    /// </summary>
    public string CreateElement(string tag)
    {
      return string.Format(CreateNewElement, ToHtmlValue(tag));
    }

    /// <summary>
    /// Writes reference.propertyName = literal, where the string is quoted and escaped and null
    /// becomes the script null.
    /// </summary>
    public void SetProperty(string propertyName, string value)
    {
      Control.Document.Eval(string.Format(SetPropertyValue,
        fReference,
        propertyName,
        ToHtmlValue(value))
        );
    }

    /// <summary>
    /// The literal form depends on the runtime type of value, as chosen in ToHtmlValue.
    /// </summary>
    public void SetProperty(string propertyName, object value)
    {
      Control.Document.Eval(string.Format(SetPropertyValue,
        fReference,
        propertyName,
        ToHtmlValue(value)
        ));
    }

    /// <summary>
    /// For key A:0064: and property value, the script sent is
    /// AppSocket.send("A:0064:"+reference.value.toString()); the result is whatever WaitResponce
    /// returns for that key within Timeout.
    /// </summary>
    public string GetProperty(string propertyName)
    {
      string result = "A:{0:x4}:";
      result = string.Format(result, ResultIx <= 30000 ? ResultIx++ : (ResultIx = 1001) - 1);
      Control.Document.Eval(string.Format(QueryPropertyValue, result, Reference, propertyName));
      return Control.Document.WaitResponce(result, Timeout, false);
    }

    /// <summary>
    /// For callers holding a Type object instead of a generic argument, such as InputForm.Length
    /// with typeof(int).
    /// </summary>
    public object GetProperty(string propertyName, Type type)
    {
      return FromHtmlValue(GetProperty(propertyName), type);
    }

    /// <summary>
    /// Builds reference.propertyName text without evaluating it, for embedding in other script.
    /// </summary>
    public string GetPropertyReference(string propertyName)
    {
      return string.Format(GetPropertyRef, Reference, propertyName);
    }

    public T GetProperty<T>(string propertyName)
    {
      return FromHtmlValue<T>(GetProperty(propertyName));
    }

    /// <summary>
    /// Hooks the event with an empty parameter list and nothing added after the key.
    /// </summary>
    public void SetEvent(JSEvent jsevent)
    {
      SetEvent(jsevent, "", "");
    }

    public void SetEvent(JSEvent jsevent, string args, string param)
    {
      // With args 'e', and param +e.x, callArgs becomes e, and the script is
      // reference.onclick=Function('e',"ScotSn('E:64.onclick:'+e.x)(e)"); args is inserted raw, so
      // a non-empty args needs its trailing comma to separate it from the body string.
      string callArgs = args.Replace("'", "");
      callArgs = callArgs.Length > 0 && callArgs[callArgs.Length - 1] == ',' ? callArgs.Substring(0, callArgs.Length - 1) : callArgs;
      Control.Document.Eval(string.Format(RaiseEvent,
        Reference,
        jsevent.ToString(),
        args,
        EventId,
        jsevent.ToString(),
        param,
        callArgs
        ));
    }

    /// <summary>
    /// Sends reference.method(params); as a statement and returns without waiting for a reply.
    /// </summary>
    public void ExecuteMethod(string method, params object[] parameters)
    {
      Control.Document.Eval(string.Format(SetFunction, Reference, method, ScriptHandler.GetParamList(parameters)));
    }

    /// <summary>
    /// Joins ToHtmlValue literals with commas, so 1, "x" and null give 1,"x",null; an empty array
    /// gives an empty list.
    /// </summary>
    public static string GetParamList(object[] parameters)
    {
      string param = "";
      foreach (var p in parameters)
        if (string.IsNullOrEmpty(param)) param = ToHtmlValue(p);
        else param += ',' + ToHtmlValue(p);
      return param;
    }

    /// <summary>
    /// Uses the same key scheme as GetProperty, but wraps the call in GetAnswer so the function
    /// runs once and its result is sent back.
    /// </summary>
    public string ExecuteFunction(string method, params object[] parameters)
    {
      string result = "A:{0:x4}:";
      result = string.Format(result, ResultIx <= 30000 ? ResultIx++ : (ResultIx = 1001) - 1);
      string val = string.Format(GetFunctionValue, Reference, method, GetParamList(parameters));
      Control.Document.Eval(string.Format(GetAnswer, result, val));
      return Control.Document.WaitResponce(result, Timeout, false);
    }

    /// <summary>
    /// Differs from ExecuteFunction only in waiting up to InactivityTimeout and passing true as
    /// WaitResponce's last argument.
    /// </summary>
    public string ExecuteBlockingFunction(string method, params object[] parameters)
    {
      string result = "A:{0:x4}:";
      result = string.Format(result, ResultIx <= 30000 ? ResultIx++ : (ResultIx = 1001) - 1);
      string val = string.Format(GetFunctionValue, Reference, method, GetParamList(parameters));
      Control.Document.Eval(string.Format(GetAnswer, result, val));
      return Control.Document.WaitResponce(result, InactivityTimeout, true);
    }

    public static object FromHtmlValue(string htmlvalue)
    {
      try
      {
        // Colour parsing is tried only on text starting with #; a failed parse is swallowed and
        // the text falls through to the number and bool checks.
        if (htmlvalue.StartsWith("#")) return System.Drawing.ColorTranslator.FromHtml(htmlvalue);
      }
      catch { };
      double d;
      // The invariant culture makes 2.5 parse the same in every locale; whole numbers come back as
      // int, so 3 and 3.0 give 3 while 2.5 stays a double.
      if (double.TryParse(htmlvalue, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
      {
        int dI = (int)d;
        if (dI == d) return dI;
        return d;
      }
      else
        if (string.Compare(htmlvalue, "true") == 0) return true;
        else if (string.Compare(htmlvalue, "false") == 0) return false;
        else return htmlvalue;
    }

    public static T FromHtmlValue<T>(string htmlvalue)
    {
      // Unlike the untyped overload, no number or bool detection is done; the target type alone
      // picks the conversion.
      if (typeof(T) == typeof(string)) return (T)(object)htmlvalue;
      if (typeof(T) == typeof(System.Drawing.Color)) return (T)(object)HTMLConvert.ToColor(htmlvalue);
      return (T)Convert.ChangeType(htmlvalue, typeof(T));
    }

    public static object FromHtmlValue(string htmlvalue, Type type)
    {
      if (type == typeof(string)) return htmlvalue;
      if (type == typeof(System.Drawing.Color)) return HTMLConvert.ToColor(htmlvalue);
      return Convert.ChangeType(htmlvalue, type);
    }

    /// <summary>
    /// Setting Id deletes any global Create made and switches the reference to a getElementById
    /// lookup; a second set is passed to the document's Exception.
    /// </summary>
    public string Id
    {
      get
      {
        return fId;
      }
      set
      {
        if (fId != null) Control.Document.Exception("Id already set");
        fId = value;
        DeleteVar();
        fReference = string.Format(SetIdRef, value);
      }
    }

    /// <summary>
    /// The setter reports to the document's Exception whenever a reference is already present.
    /// </summary>
    public string Reference
    {
      get
      {
        return fReference;
      }
      set
      {
        if (!string.IsNullOrEmpty(fReference))
          Control.Document.Exception("Reference already set");
        fReference = value;
      }
    }

    public static string ToHtmlValue(object value)
    {
      // null becomes the script null literal, not a quoted string.
      if (value == null) return "null";
      // Wrapped objects are passed as their reference expression, unquoted, so the script receives
      // the object itself.
      if (value is JSobject)
      {
        return ((JSobject)value).ScriptHandler.Reference;
      }
      if (value is System.Drawing.Color)
      {
        return '"' + System.Drawing.ColorTranslator.ToHtml((System.Drawing.Color)value) + '"';
      }
      // float and double use the invariant culture, so 1.5 is written with a point rather than a
      // locale comma.
      if (value is float)
      {
        return ((float)value).ToString(CultureInfo.InvariantCulture);
      }
      if (value is double)
      {
        return ((double)value).ToString(CultureInfo.InvariantCulture);
      }
      // Checked before IsPrimitive because bool.ToString gives True and False, which are not
      // script literals.
      if (value is bool)
      {
        return (bool)value ? "true" : "false";
      }
      if (value.GetType().IsPrimitive)
      {
        return value.ToString();
      }
      // Everything else, strings included, is passed through Escape and wrapped in double quotes.
      return '"' + value.ToString().Escape() + '"';
    }
    /// <summary>
    /// Keywords map to Metric constants; a px value returns its parsed integer and a % value its
    /// parsed number over 100, so 50% gives 0.5; text matching none of these gives 0.0f.
    /// </summary>
    public static float StrToMetric(string str)
    {
      int i;
      if (string.Compare(str, "auto") == 0) return Metric.auto;
      if (string.Compare(str, "inherit") == 0) return Metric.inherit;
      if (string.Compare(str, "xx-small") == 0) return Metric.xxsmall;
      if (string.Compare(str, "x-small") == 0) return Metric.xsmall;
      if (string.Compare(str, "small") == 0) return Metric.small;
      if (string.Compare(str, "medium") == 0) return Metric.medium;
      if (string.Compare(str, "large") == 0) return Metric.large;
      if (string.Compare(str, "x-large") == 0) return Metric.xlarge;
      if (string.Compare(str, "xx-large") == 0) return Metric.xxlarge;
      if (string.Compare(str, "smaller") == 0) return Metric.smaller;
      if (string.Compare(str, "larger") == 0) return Metric.larger;
      if (string.Compare(str, "thin") == 0) return Metric.thin;
      if (string.Compare(str, "thick") == 0) return Metric.thick;
      if (str.Length > 2 && str.Right(2).CompareTo("px") == 0 && int.TryParse(str.RightClip(2), out i)) return i;
      float p;
      if (str.Length > 1 && str.Right(1).CompareTo("%") == 0 && float.TryParse(str.RightClip(1), NumberStyles.Float, CultureInfo.InvariantCulture, out p)) return p / 100.0f;
      return 0.0f;
    }
    /// <summary>
    /// Keyword constants are checked first; values strictly between 0 and 1 become a truncated
    /// percentage, so 0.255 gives 25%; every other value becomes truncated pixels, so 12.7 gives
    /// 12px and 1.0 gives 1px.
    /// </summary>
    public static string MetricToStr(float value)
    {
      if (value == Metric.auto) return "auto";
      if (value == Metric.inherit) return "inherit";
      if (value == Metric.xxsmall) return "xx-small";
      if (value == Metric.xsmall) return "x-small";
      if (value == Metric.small) return "small";
      if (value == Metric.medium) return "medium";
      if (value == Metric.large) return "large";
      if (value == Metric.xlarge) return "x-large";
      if (value == Metric.xxlarge) return "xx-large";
      if (value == Metric.smaller) return "smaller";
      if (value == Metric.larger) return "larger";
      if (value == Metric.thin) return "thin";
      if (value == Metric.thick) return "thick";
      if (value > 0 && value < 1) return ((int)(value * 100)).ToString() + '%';
      return ((int)value).ToString() + "px";

    }
    /// <summary>
    /// Text only, such as reference.elements[3]; FormElementCollection wraps each such expression
    /// in an Element.
    /// </summary>
    public string GetPropertyArray(string property, int index)
    {
      return string.Format(PropertyArray, Reference, property, index);
    }
  }
}
