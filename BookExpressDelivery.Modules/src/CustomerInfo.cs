/*
 * Holds one customer account's contact details, login name, password text, notes and an admin
 * marker as strings in private fields, each behind a read/write property that neither checks nor
 * changes its value. The class is marked serializable, so every field, set or not, goes into a
 * serialized copy. Two constructors fill the fields; only the longer one sets the admin marker.
 */
using System;

namespace BookExpressDelivery.Modules
{
    /// <summary>
    /// The attribute lets runtime serializers copy all private fields, so a field added later is
    /// serialized too unless it is marked NonSerialized.
    /// </summary>
    [Serializable]
    public class CustomerInfo
    {
        private string _CustomerCode;
        private string _CompanyName;
        private string _Address;
        private string _Phone;
        private string _Email;
        private string _ContactName;
        private string _UserName;
        private string _Password;
        private string _Notes;
        /// <summary>
        /// The admin marker is a string, not a bool; which value means admin is decided by the code
        /// that reads it, and it stays null when the nine-argument constructor is used.
        /// </summary>
        private string _IsAdmin;

        public CustomerInfo()
        {
        }

        public CustomerInfo(string customerCode, string companyName, string address, string phone, string email, string contactName, string userName, string password, string notes)
        {
            _CustomerCode = customerCode;
            _CompanyName = companyName;
            _Address = address;
            _Phone = phone;
            _Email = email;
            _ContactName = contactName;
            _UserName = userName;
            _Password = password;
            _Notes = notes;
        }

        public CustomerInfo(string customerCode, string companyName, string address, string phone, string email, string contactName, string userName, string password, string notes, string isAdmin)
        {
            _CustomerCode = customerCode;
            _CompanyName = companyName;
            _Address = address;
            _Phone = phone;
            _Email = email;
            _ContactName = contactName;
            _UserName = userName;
            _Password = password;
            _Notes = notes;
            _IsAdmin = isAdmin;
        }

        public string CustomerCode
        {
            get { return _CustomerCode; }
            set { _CustomerCode = value; }
        }

        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        public string Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// The getter returns exactly the string last stored; nothing here hashes or compares it.
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }

        public string IsAdmin
        {
            get { return _IsAdmin; }
            set { _IsAdmin = value; }
        }
    }
}
