/*
 * Accumulates indented text in a StringBuilder, writing tabs lazily: AppendLine marks a line
 * break, and the next Append or AppendLine first writes one tab per current tab level.
 * AppendString writes a quoted, escaped literal, or null unquoted.
 */
using System.Linq;
using System.Text;

namespace Infragistics.Controls.Description
{
    internal class DescriptionSerializerBuilder
    {
        StringBuilder _sb;
        int _tabLevel;
        /// <summary>
        /// Starts false, so the first line is never indented.
        /// </summary>
        bool _newLine;

        public override string ToString()
        {
            return _sb.ToString();
        }

        public void Append(string val)
        {
            AppendTabs();

            _sb.Append(val);
        }

        public void AppendLine(string val)
        {
            AppendTabs();
            
            _sb.AppendLine(val);
            _newLine = true;
        }

        public void AppendString(string val)
        {
            if (val == null)
            {
                Append("null");
                return;
            }

            Append("\"");
            foreach (char c in val)
            {
                _sb.Append(c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
            }
            _sb.Append("\"");
        }

        private void AppendTabs()
        {
            if (_newLine)
            {
                for (int i = 0; i < _tabLevel; i++)
                {
                    _sb.Append("\t");
                }

                _newLine = false;
            }
        }

        public DescriptionSerializerBuilder()
        {
            _sb = new StringBuilder();
        }

        public void IncreaseTabLevel() { _tabLevel++; }
        public void DecreaseTabLevel() { _tabLevel--; } 
    }
}
