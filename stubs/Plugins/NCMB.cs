// Stand-in for the NCMB cloud backend SDK: a small in-process backend kept in one JSON file under Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MiniJSON;
using UnityEngine;

namespace NCMB
{
	public class NCMBException : Exception
	{
		public string ErrorCode { get; private set; }
		public string ErrorMessage { get { return Message; } }

		public NCMBException(string errorCode, string errorMessage) : base(errorMessage)
		{
			ErrorCode = errorCode;
		}
	}

	// The store: { "currentUser": id, "users": { id: user }, "classes": { className: { id: record } } }.
	// Every call reads the file and every change writes it back, so the path follows persistentDataPath.
	static class NCMBStore
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "ncmb.json"); } }

		public static Dictionary<string, object> Load()
		{
			if (!File.Exists(FilePath))
			{
				return new Dictionary<string, object> { { "currentUser", null }, { "users", new Dictionary<string, object>() }, { "classes", new Dictionary<string, object>() } };
			}
			return (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(FilePath));
		}

		public static void Write(Dictionary<string, object> store)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, Json.Serialize(store));
		}

		public static Dictionary<string, object> Table(Dictionary<string, object> store, string key)
		{
			return (Dictionary<string, object>)store[key];
		}

		public static Dictionary<string, object> Class(Dictionary<string, object> store, string className)
		{
			var classes = Table(store, "classes");
			if (!classes.ContainsKey(className))
			{
				classes[className] = new Dictionary<string, object>();
			}
			return (Dictionary<string, object>)classes[className];
		}

		public static string NewId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 16);
		}

		public static string Now()
		{
			return DateTime.UtcNow.ToString("o");
		}

		// Whether the current user may read ("read") or write ("write") a record with this ACL.
		public static bool Allowed(Dictionary<string, object> store, object acl, string access)
		{
			if (acl == null)
			{
				return true;
			}
			var dict = (Dictionary<string, object>)acl;
			return (bool)dict["public_" + access] || (store["currentUser"] != null && (string)store["currentUser"] == (string)dict["owner"]);
		}
	}

	public class NCMBACL
	{
		readonly string owner;
		public bool PublicReadAccess { get; set; }
		public bool PublicWriteAccess { get; set; }

		// The user with this object id may read and write; others only as the public flags allow.
		public NCMBACL(string objectId)
		{
			owner = objectId;
		}

		internal Dictionary<string, object> ToStored()
		{
			return new Dictionary<string, object> { { "owner", owner }, { "public_read", PublicReadAccess }, { "public_write", PublicWriteAccess } };
		}

		internal static NCMBACL FromStored(object stored)
		{
			if (stored == null)
			{
				return null;
			}
			var dict = (Dictionary<string, object>)stored;
			return new NCMBACL((string)dict["owner"]) { PublicReadAccess = (bool)dict["public_read"], PublicWriteAccess = (bool)dict["public_write"] };
		}
	}

	public class NCMBObject
	{
		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public string ObjectId { get; private set; }
		public NCMBACL ACL { get; set; }

		public NCMBObject(string className)
		{
			this.className = className;
		}

		public object this[string key]
		{
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		// The first save inserts the object and gives it its ObjectId; later saves update the stored record.
		public void SaveAsync(Action<NCMBException> callback)
		{
			var store = NCMBStore.Load();
			var table = NCMBStore.Class(store, className);
			var record = new Dictionary<string, object>(fields);
			string now = NCMBStore.Now();
			if (ObjectId == null)
			{
				ObjectId = NCMBStore.NewId();
				record["createDate"] = now;
			}
			else
			{
				if (!table.ContainsKey(ObjectId))
				{
					callback(new NCMBException("404", "No data available."));
					return;
				}
				var old = (Dictionary<string, object>)table[ObjectId];
				if (!NCMBStore.Allowed(store, old["acl"], "write"))
				{
					callback(new NCMBException("403", "Update is forbidden by the ACL."));
					return;
				}
				record["createDate"] = old["createDate"];
			}
			record["objectId"] = ObjectId;
			record["updateDate"] = now;
			record["acl"] = ACL == null ? null : ACL.ToStored();
			table[ObjectId] = record;
			NCMBStore.Write(store);
			callback(null);
		}

		// Builds the object from a stored record; arrays come back as ArrayList.
		internal static NCMBObject FromStored(string className, Dictionary<string, object> record)
		{
			var obj = new NCMBObject(className) { ObjectId = (string)record["objectId"], ACL = NCMBACL.FromStored(record["acl"]) };
			foreach (var pair in record)
			{
				if (pair.Key != "objectId" && pair.Key != "createDate" && pair.Key != "updateDate" && pair.Key != "acl")
				{
					obj.fields[pair.Key] = ToArrayLists(pair.Value);
				}
			}
			return obj;
		}

		static object ToArrayLists(object value)
		{
			var list = value as List<object>;
			if (list == null)
			{
				return value;
			}
			return new ArrayList(list.Select(ToArrayLists).ToList());
		}
	}

	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string className;
		string orderKey;

		public int Limit { get; set; }

		public NCMBQuery(string className)
		{
			this.className = className;
			Limit = 100;
		}

		public void OrderByDescending(string key)
		{
			orderKey = key;
		}

		// The stored records of the class that the current user may read.
		IEnumerable<Dictionary<string, object>> Readable()
		{
			var store = NCMBStore.Load();
			return NCMBStore.Class(store, className).Values.Cast<Dictionary<string, object>>()
				.Where(record => NCMBStore.Allowed(store, record["acl"], "read"));
		}

		public void FindAsync(Action<List<T>, NCMBException> callback)
		{
			var records = Readable();
			if (orderKey != null)
			{
				records = records.OrderByDescending(record => record.ContainsKey(orderKey) ? record[orderKey] : null);
			}
			var found = records.Take(Limit).Select(record => (T)NCMBObject.FromStored(className, record)).ToList();
			// A query answers on a later frame, as an answer over the network does; the other calls answer at once.
			NextFrame.Call("NCMBQueryAnswer", () => callback(found, null));
		}

		public void CountAsync(Action<int, NCMBException> callback)
		{
			callback(Readable().Count(), null);
		}
	}

	public class NCMBUser
	{
		public string ObjectId { get; private set; }
		public string UserName { get; private set; }

		// The logged-in user, kept in the store so that it outlives the process like an SDK session.
		public static NCMBUser CurrentUser
		{
			get
			{
				var store = NCMBStore.Load();
				var id = (string)store["currentUser"];
				if (id == null || !NCMBStore.Table(store, "users").ContainsKey(id))
				{
					return null;
				}
				var user = (Dictionary<string, object>)NCMBStore.Table(store, "users")[id];
				return new NCMBUser { ObjectId = id, UserName = (string)user["userName"] };
			}
		}

		static Dictionary<string, object> FindByMail(Dictionary<string, object> store, string mailAddress)
		{
			return NCMBStore.Table(store, "users").Values.Cast<Dictionary<string, object>>()
				.FirstOrDefault(user => (string)user["mailAddress"] == mailAddress);
		}

		static string Hash(string objectId, string password)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(objectId + ":" + password)));
		}

		// Registers the address; its first log-in sets the password, as the link in the mail would.
		public static void RequestAuthenticationMailAsync(string mailAddress, Action<NCMBException> callback)
		{
			var store = NCMBStore.Load();
			if (string.IsNullOrEmpty(mailAddress) || !mailAddress.Contains("@"))
			{
				callback(new NCMBException("400", "mailAddress is invalid."));
				return;
			}
			if (FindByMail(store, mailAddress) != null)
			{
				callback(new NCMBException("409", "mailAddress is duplicated."));
				return;
			}
			string id = NCMBStore.NewId();
			NCMBStore.Table(store, "users")[id] = new Dictionary<string, object> { { "objectId", id }, { "mailAddress", mailAddress }, { "userName", mailAddress }, { "password", null } };
			NCMBStore.Write(store);
			callback(null);
		}

		// Lets the next log-in of the address set its password again.
		public static void RequestPasswordResetAsync(string mailAddress, Action<NCMBException> callback)
		{
			var store = NCMBStore.Load();
			var user = FindByMail(store, mailAddress);
			if (user == null)
			{
				callback(new NCMBException("404", "No such mailAddress."));
				return;
			}
			user["password"] = null;
			NCMBStore.Write(store);
			callback(null);
		}

		public static void LogInWithMailAddressAsync(string mailAddress, string password, Action<NCMBException> callback)
		{
			var store = NCMBStore.Load();
			var user = FindByMail(store, mailAddress);
			if (user == null || string.IsNullOrEmpty(password))
			{
				callback(new NCMBException("401", "Authentication error by mailAddress or password."));
				return;
			}
			string id = (string)user["objectId"];
			if (user["password"] == null)
			{
				user["password"] = Hash(id, password);
			}
			else if ((string)user["password"] != Hash(id, password))
			{
				callback(new NCMBException("401", "Authentication error by mailAddress or password."));
				return;
			}
			store["currentUser"] = id;
			NCMBStore.Write(store);
			callback(null);
		}

		public static void LogOutAsync(Action<NCMBException> callback)
		{
			var store = NCMBStore.Load();
			store["currentUser"] = null;
			NCMBStore.Write(store);
			callback(null);
		}

		// Removes the user; when it is the current user, the session ends with it.
		public void DeleteAsync(Action<NCMBException> callback)
		{
			var store = NCMBStore.Load();
			NCMBStore.Table(store, "users").Remove(ObjectId);
			if ((string)store["currentUser"] == ObjectId)
			{
				store["currentUser"] = null;
			}
			NCMBStore.Write(store);
			callback(null);
		}
	}
}
