using System.Linq;
using System.Text;

namespace Infragistics.Controls.Description
{
    internal class DescriptionSerializerBuilder
    {
        StringBuilder _sb;
        int _tabLevel;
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
