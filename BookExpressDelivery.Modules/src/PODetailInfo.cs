/*
 * Holds one order line, an order code, a book code and an integer quantity, filled by the
 * three-argument constructor or through plain read/write properties.
 */
namespace BookExpressDelivery.Modules
{
	public class PODetailInfo
	{
        private string _POCode;
        private string _BookCode;
        /// <summary>
        /// The quantity has no range check, so zero or negative values are stored as given.
        /// </summary>
        private int _Quantity;

        public PODetailInfo()
        {
        }

        public PODetailInfo(string poCode, string bookCode, int quantity)
        {
            _POCode = poCode;
            _BookCode = bookCode;
            _Quantity = quantity;
        }

        public string POCode
        {
            get { return _POCode; }
            set { _POCode = value; }
        }

        public string BookCode
        {
            get { return _BookCode; }
            set { _BookCode = value; }
        }

        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }
    }
}
