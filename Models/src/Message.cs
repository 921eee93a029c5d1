/*
 * Holds one message as a data object of eight strings, each stored in a private field behind a
 * get/set property with no validation. PublishDate is kept as text and never parsed, so its format
 * is whatever the caller passes in. The eight-argument constructor assigns its parameters through
 * the properties; the empty constructor leaves every value null.
 */
using System;

namespace Models
{
    /// <summary>
    /// message实体类
    /// </summary>
    public class Message
    {
        public Message()
        {
        }

        /// <summary>
        /// Parameters map one to one, in the same order, onto the properties assigned below;
        /// strvoid fills Void.
        /// </summary>
        public Message(string msgid, string categoryid, string author, string publishdate, string title,
            string content, string rootid, string strvoid)
        {
            MsgId = msgid;
            CategoryId = categoryid;
            Author = author;
            PublishDate = publishdate;
            Title = title;
            Content = content;
            RootId = rootid;
            Void = strvoid;
        }

        public string MsgId
        {
            get { return _msgid; }
            set { _msgid = value; }
        }

        public string CategoryId
        {
            set { _categoryid = value; }
            get { return _categoryid; }
        }

        public string Author
        {
            set { _author = value; }
            get { return _author; }
        }

        public string PublishDate
        {
            set { _publishDate = value; }
            get { return _publishDate; }
        }

        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }

        public string Content
        {
            set { _content = value; }
            get { return _content; }
        }

        public string RootId
        {
            set { _rootid = value; }
            get { return _rootid; }
        }

        public string Void
        {
            set { _void = value; }
            get { return _void; }
        }

        #region Model

        /// <summary>
        /// Backing fields are declared after the properties; this order has no effect on behavior.
        /// </summary>
        private string _msgid;
        private string _categoryid;
        private string _author;
        private string _publishDate;
        private string _title;
        private string _content;
        private string _rootid;
        private string _void;

        #endregion
    }
}
