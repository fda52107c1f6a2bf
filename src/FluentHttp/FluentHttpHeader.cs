/*
 * Holds a mutable name/value pair that is generic over both types, with FluentHttpHeader fixing
 * both to strings; the generic base is hidden from editor completion lists.
 */
using System.ComponentModel;

namespace FluentHttp
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Pair<TName, TValue>
    {
        public Pair() { }

        public Pair(TName name, TValue value)
        {
            this.Name = name;
            this.Value = value;
        }

        private TName name;

        public TName Name
        {
            get { return name; }
            set { name = value; }
        }

        private TValue value;

        public TValue Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }

    /// <summary>
    /// A header is just a string name paired with a string value.
    /// </summary>
    public class FluentHttpHeader: Pair<string,string>
    {
        public FluentHttpHeader(string name,string value):base(name,value)
        {
        }
    }
}
