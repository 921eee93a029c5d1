/*
 * Holds one message record as eight string fields, each behind a plain get/set property with no
 * checks or conversion. It can be built empty and filled property by property, or filled all at
 * once through the eight-argument constructor.
 */
using System;

namespace BBS.Models
{
    public class Message
    {
        private string _msgid;
      
        private string _categoryid;
     
        private string _author;
     
        private string _publishDate;
      
        private string _title;
       
        private string _content;
       
        private string _rootid;
        
        private string _void;
     
        

        /// <summary>
        /// Leaves every field null until its property is set.
        /// </summary>
        public Message()
        { }

        /// <summary>
        /// Each argument goes through its property setter rather than straight to the backing
        /// field, so any logic later added to a setter also runs here; the parameter strvoid ends
        /// up in Void.
        /// </summary>
        public Message(string msgid,string categoryid,string author,string publishdate,string title,string content,string rootid,string strvoid)//  构造方法  
        {

            this.MsgId =msgid;
            this.CategoryId =categoryid;
            this.Author =author;
            this.PublishDate =publishdate;
            this.Title =title;
            this.Content =content;
            this.RootId =rootid;
            this.Void =strvoid;
            
        }

        public string MsgId
		{
			get{ return _msgid;}
			set{ _msgid=value;}
		}		
		


        
        public string CategoryId
		{
			get{ return _categoryid;}
			set{ _categoryid=value;}
		}		
		


        public string Author
		{
			get{ return _author;}
			set{ _author=value;}
		}		
		


        /// <summary>
        /// Stored as a string, so no date parsing or format check happens here and any text is
        /// accepted.
        /// </summary>
        public string PublishDate
		{
			get{ return _publishDate;}
			set{ _publishDate=value;}
		}		
		

        public string Title
		{
			get{ return _title;}
			set{ _title=value;}
		}
		

        public string Content
		{
			get{ return _content;}
			set{ _content=value;}
		}

        public string RootId
		{
			get{ return _rootid;}
			set{ _rootid=value;}
		}

        public string Void
		{
			get{ return _void;}
			set{ _void=value;}
		}
    }
}
