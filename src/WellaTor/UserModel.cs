/*
 * Holds two strings, UserName and UserId, each stored in a private backing field.
 */
using System.Xml.Serialization;

namespace WellaTor{
	public class UserModel {
		string name;
		string user;
		
		public string UserName{get{return name;}set{name = value;}}
		public string UserId{get{return user;}set{user = value;}}
		 
		public UserModel () {}
	}
}
