// Stand-in for the platform's sign-in and rights (Welririx.Core.AccessControl.AccessUser): a user row with a
// password hash and an employee, and the user's right paths, where "*" stands for one or more path segments.
// The licence server is not rebuilt: HasLicense and HasPurchasedServerLicense always answer false.
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Welririx.Core.Business;
using Welririx.Core.Data;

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

		public int GetAccessId(string p0, out Result resAccessLic)
		{
			throw new NotImplementedException();
		}
		public Result GetAccessPath(int p0, out IList<string> lstBaseAccessForLicenseDetail)
		{
			throw new NotImplementedException();
		}
		public Result GetAccPath(int id, ref string path)
		{
			throw new NotImplementedException();
		}
		public object GetProvider()
		{
			throw new NotImplementedException();
		}
		public bool HasAccess(object p0)
		{
			throw new NotImplementedException();
		}
		public bool HasAccess(string p0, string p1, string p2, string licType, string p4, string p5, string p6, string p7)
		{
			throw new NotImplementedException();
		}
		public bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string code)
		{
			throw new NotImplementedException();
		}
		public bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string licStat)
		{
			throw new NotImplementedException();
		}
		public bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string code)
		{
			throw new NotImplementedException();
		}
	}
}
