/*
 * Carries four strings, a delivery code, a date, an order code and a man code, each in a private
 * field behind a read/write property that stores whatever it is given without checks; an instance
 * is built empty and filled through setters, or filled at once by the four-argument constructor.
 */
namespace BookExpressDelivery.Modules
{
	public class BookDeliveryInfo
	{
        private string _BookDeliveryCode;
        /// <summary>
        /// The date is a plain string, so any format check or parsing is left to the code that
        /// reads it.
        /// </summary>
        private string _DeliveryDate;
        private string _POCode;
        private string _ManCode;

        public BookDeliveryInfo()
        {
        }

        public BookDeliveryInfo(string bookDeliveryCode, string deliveryDate, string poCode, string manCode)
        {
            this._BookDeliveryCode = bookDeliveryCode;
            this._DeliveryDate = deliveryDate;
            this._POCode = poCode;
            this._ManCode = manCode;
        }

        public string BookDeliveryCode
        {
            get { return _BookDeliveryCode; }
            set { _BookDeliveryCode = value; }
        }

        public string DeliveryDate
        {
            get { return _DeliveryDate; }
            set { _DeliveryDate = value; }
        }

        public string POCode
        {
            get { return _POCode; }
            set { _POCode = value; }
        }

        public string ManCode
        {
            get { return _ManCode; }
            set { _ManCode = value; }
        }
    }
}
