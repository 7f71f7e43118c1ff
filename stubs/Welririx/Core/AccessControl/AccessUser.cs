// Stand-in for the platform's sign-in and rights (Welririx.Core.AccessControl.AccessUser): a user row with a
// password hash and an employee, and the user's right paths, where "*" stands for one or more path segments.
// The licence server is not rebuilt: HasLicense and HasPurchasedServerLicense always answer false.
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Welririx.Core.Business;
using Welririx.Core.Data;
using System;

namespace Welririx.Core.AccessControl
{
	[ComponentTable("AccessUser", "UserName")]
	public class AccessUser : Component, IAccessUser
	{
		private List<string> rights;

		public string UserName { get; set; }
		public string PasswordHash { get; set; }
		public Employee Employee { get; set; }
		IEmployee IAccessUser.Employee { get { return Employee; } }

		/// <summary>The user, by name.</summary>
		public override Result Load()
		{
			rights = null;
			return LoadByKey();
		}

		private List<string> Rights
		{
			get
			{
				if (rights == null)
				{
					rights = new List<string>();
					foreach (DataRow r in DataStore.Query("SELECT RightPath FROM AccessRight WHERE UserName = @p0", UserName ?? "").Rows)
					{
						rights.Add((string)r[0]);
					}
				}
				return rights;
			}
		}

		/// <summary>Whether one of the user's right paths covers the path.</summary>
		public bool HaveAccRight(string path)
		{
			if (path == null) return false;
			string[] wanted = path.Split('/');
			foreach (string right in Rights)
			{
				if (Matches(right.Split('/'), 0, wanted, 0)) return true;
			}
			return false;
		}

		private static bool Matches(string[] pattern, int i, string[] path, int j)
		{
			if (i == pattern.Length) return j == path.Length;
			if (pattern[i] == "*")
			{
				for (int k = j + 1; k <= path.Length; k++)
				{
					if (Matches(pattern, i + 1, path, k)) return true;
				}
				return false;
			}
			return j < path.Length && string.Equals(pattern[i], path[j], StringComparison.OrdinalIgnoreCase) && Matches(pattern, i + 1, path, j + 1);
		}

		/// <summary>Whether the user holds both rights.</summary>
		public bool HaveAccRight(string path, string other)
		{
			return HaveAccRight(path) && HaveAccRight(other);
		}

		/// <summary>Sets isValid to whether the password is the user's.</summary>
		public Result ComparePassword(string password, ref bool isValid)
		{
			isValid = Hash(password ?? "") == PasswordHash;
			return Result.Success;
		}

		public static string Hash(string password)
		{
			using (SHA256 sha = SHA256.Create())
			{
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password))).Replace("-", "").ToLowerInvariant();
			}
		}

		/// <summary>The licence server's answer for a product: always no.</summary>
		public bool HasLicense(string product)
		{
			return false;
		}
		/// <summary>The licence server's answer for a purchased server product: always no.</summary>
		public bool HasPurchasedServerLicense(string product)
		{
			return false;
		}

		public object UserInfo { get { return this; } }

		/// <summary>The number of the access item with this path; 0 and a failure when there is none.</summary>
		public int GetAccessId(string path, out Result result)
		{
			object id = DataStore.Scalar("SELECT AccessId FROM AccessItem WHERE Path = @p0", path ?? "");
			result = id == null ? new Result(-1, ResultSeverity.Error, "No access item " + path) : Result.Success;
			return id == null ? 0 : Convert.ToInt32(id);
		}
		/// <summary>The segments of the right path of an access item.</summary>
		public Result GetAccessPath(int p0, out IList<string> lstBaseAccessForLicenseDetail)
		{
			string path = null;
			Result res = GetAccPath(p0, ref path);
			lstBaseAccessForLicenseDetail = res.IsSuccess ? new List<string>(path.Split('/')) : new List<string>();
			return res;
		}
		/// <summary>The right path of an access item.</summary>
		public Result GetAccPath(int id, ref string path)
		{
			object found = DataStore.Scalar("SELECT Path FROM AccessItem WHERE AccessId = @p0", id);
			if (found == null) return new Result(-1, ResultSeverity.Error, "No access item " + id);
			path = (string)found;
			return Result.Success;
		}
		/// <summary>The user's data provider: the database file.</summary>
		public object GetProvider()
		{
			return ServerApplication.Setting("DatabasePath");
		}
		/// <summary>Whether the user holds the right whose path has these segments (a string array or list), or the
		/// right of an access item (by number).</summary>
		public bool HasAccess(object p0)
		{
			if (p0 is int)
			{
				object path = DataStore.Scalar("SELECT Path FROM AccessItem WHERE AccessId = @p0", p0);
				return path != null && HaveAccRight((string)path);
			}
			IEnumerable<string> segments = p0 as IEnumerable<string>;
			return segments != null && HaveAccRight(string.Join("/", segments));
		}
		/// <summary>Whether the user holds the right whose path has these segments.</summary>
		public bool HasAccess(string p0, string p1, string p2, string licType, string p4, string p5, string p6, string p7)
		{
			return HaveAccRight(string.Join("/", new[] { p0, p1, p2, licType, p4, p5, p6, p7 }));
		}
		/// <summary>Whether the user holds the right whose path has these segments.</summary>
		public bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string code)
		{
			return HaveAccRight(string.Join("/", new[] { p0, p1, p2, p3, p4, p5, code }));
		}
		/// <summary>Whether the user holds the right whose path has these segments.</summary>
		public bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string licStat)
		{
			return HaveAccRight(string.Join("/", new[] { p0, p1, p2, p3, p4, p5, p6, p7, licStat }));
		}
		/// <summary>Whether the user holds the right whose path has these segments.</summary>
		public bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string code)
		{
			return HaveAccRight(string.Join("/", new[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, code }));
		}
	}
}
