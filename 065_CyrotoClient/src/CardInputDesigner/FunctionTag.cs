/*
 * Pairs a function code with its display text; ToString returns the text, so a ComboBox shows the
 * description while code reads Value.
 */
namespace Cyroto.Client.CardInputDesigner
{
    public class FunctionTag
    {
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        private string _Value = "";
        private string _Desc = "";

        public FunctionTag(string in_Value, string in_Desc)
        {
            Value = in_Value;
            Desc = in_Desc;
        }

        public override string ToString()
        {
            return Desc;
        }
    }
}
