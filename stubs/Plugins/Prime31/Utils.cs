// Stand-in for Prime31's shared helpers (namespace Prime31): HTTPVerb, Utils.logObject and
// DeserializationExtensions.toHashtable, as the Facebook callers use them.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
    public enum HTTPVerb
    {
        GET
    }

    public static class Utils
    {
        // Logs a graph result (dictionaries, lists, values) on one line.
        public static void logObject(object obj)
        {
            StringBuilder text = new StringBuilder();
            Append(text, obj);
            Debug.Log(text.ToString());
        }

        static void Append(StringBuilder text, object obj)
        {
            IDictionary dict = obj as IDictionary;
            IList list = obj as IList;
            if (dict != null)
            {
                text.Append("{");
                bool first = true;
                foreach (DictionaryEntry pair in dict)
                {
                    text.Append(first ? " " : ", ").Append(pair.Key).Append(": ");
                    Append(text, pair.Value);
                    first = false;
                }
                text.Append(" }");
            }
            else if (list != null)
            {
                text.Append("[");
                for (int i = 0; i < list.Count; i++)
                {
                    text.Append(i == 0 ? " " : ", ");
                    Append(text, list[i]);
                }
                text.Append(" ]");
            }
            else
            {
                text.Append(obj == null ? "null" : obj.ToString());
            }
        }
    }

    public static class DeserializationExtensions
    {
        // A graph result's dictionary as a Hashtable; anything else gives an empty one.
        public static Hashtable toHashtable(object obj)
        {
            IDictionary dict = obj as IDictionary;
            return dict != null ? new Hashtable(dict) : new Hashtable();
        }
    }
}
