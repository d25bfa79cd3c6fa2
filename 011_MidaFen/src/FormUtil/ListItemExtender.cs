using System.Windows.Forms;

namespace GeneralLib.FormUtil
{
    /// <summary>
    /// A class to store dropdown text value pair
    /// </summary>
    public class ListItemExtender
    {
        private string text;
        private object val;

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="val">Value</param>
        public ListItemExtender(string text, object val)
        {

            this.text = text;
            this.val = val;
        }

        /// <summary>
        /// Gets or sets the text value for a list item.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Gets or sests the value for a list item.
        /// </summary>
        public object Value
        {
            get
            {
                return this.val;
            }
            set
            {
                this.val = value;
            }
        }

        /// <summary>
        /// Returns string value for this class.
        /// </summary>
        /// <returns>text value of a list item</returns>
        public override string ToString() 
        {
            return this.text;
        }
    }
}
