/*
 * Holds one delivery worker's code, name, address, phone and two string flags in private fields
 * behind plain read/write properties. The five-argument constructor leaves the status null, the
 * six-argument one also sets it, and the empty constructor leaves every field null until the
 * setters fill it.
 */
namespace BookExpressDelivery.Modules
{
	public class DeliveryManInfo
	{
        private string _ManCode;
        private string _ManName;
        private string _Address;
        private string _Telephone;
        /// <summary>
        /// Active and Status are separate strings; nothing here ties one to the other or limits
        /// their values.
        /// </summary>
        private string _Active;
        private string _Status;

        public DeliveryManInfo()
        {
        }

        public DeliveryManInfo(string manCode, string manName, string address, string telephone, string active)
        {
            _ManCode = manCode;
            _ManName = manName;
            _Address = address;
            _Telephone = telephone;
            _Active = active;
        }

        /// <summary>
        /// Does what the five-argument constructor does and also stores the status value.
        /// </summary>
        public DeliveryManInfo(string manCode, string manName, string address, string telephone, string active, string status)
        {
            _ManCode = manCode;
            _ManName = manName;
            _Address = address;
            _Telephone = telephone;
            _Active = active;
            _Status = status;
        }

        public string ManCode
        {
            get { return _ManCode; }
            set { _ManCode = value; }
        }

        public string ManName
        {
            get { return _ManName; }
            set { _ManName = value; }
        }

        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        public string Telephone
        {
            get { return _Telephone; }
            set { _Telephone = value; }
        }

        public string Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}
