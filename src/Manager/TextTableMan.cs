using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calvetix.XB.Epma.Manager
{
    /// <summary>
    /// Layout of a text table
    /// </summary>
    public enum TextTableDir
    {
        /// <summary>columns side by side, one row per line</summary>
        Horizontal,
    }

    /// <summary>
    /// Alignment of a cell in its column
    /// </summary>
    public enum TextTableAlign
    {
        Left,
        Right,
    }

    /// <summary>
    /// Builds a text table for reports: a title row from the column headers, then one data row at a time.
    /// Every row ends with a line feed; cells are separated by <see cref="Gap"/>.
    /// </summary>
    public class TextTableMan
    {
        #region Fields
        private readonly List<string> headers = new List<string>();
        private readonly List<int> widths = new List<int>();
        private readonly List<string> cells = new List<string>();
        private string dataRow = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dir">layout of the table</param>
        public TextTableMan(TextTableDir dir)
        {
            Gap = " ";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Separator between the cells of a row
        /// </summary>
        public string Gap { get; set; }

        /// <summary>
        /// The header lines (a header may hold several lines separated by '\n')
        /// </summary>
        public string TitleRow
        {
            get
            {
                List<string[]> lines = headers.ConvertAll(header => header.Split('\n'));
                int count = lines.Count == 0 ? 0 : lines.Max(header => header.Length);
                StringBuilder title = new StringBuilder();
                for (int line = 0; line < count; line++)
                {
                    List<string> row = new List<string>();
                    for (int column = 0; column < lines.Count; column++)
                    {
                        string text = line < lines[column].Length ? lines[column][line] : string.Empty;
                        row.Add(text.PadRight(widths[column]));
                    }
                    title.Append(string.Join(Gap, row)).Append('\n');
                }
                return title.ToString();
            }
        }

        /// <summary>
        /// The row finished by the last <see cref="EndData"/>
        /// </summary>
        public string DataRow
        {
            get { return dataRow; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a column with its header and width in characters
        /// </summary>
        public void AddHeader(string text, int width)
        {
            headers.Add(text);
            widths.Add(width);
        }

        /// <summary>
        /// Starts a data row
        /// </summary>
        public void BeginData()
        {
            cells.Clear();
        }

        /// <summary>
        /// Adds the next cell of the data row, aligned in its column
        /// </summary>
        public void AddData(string text, TextTableAlign align)
        {
            int width = cells.Count < widths.Count ? widths[cells.Count] : text.Length;
            cells.Add(align == TextTableAlign.Right ? text.PadLeft(width) : text.PadRight(width));
        }

        /// <summary>
        /// Finishes the data row
        /// </summary>
        public void EndData()
        {
            dataRow = string.Join(Gap, cells) + "\n";
        }
        #endregion
    }
}
