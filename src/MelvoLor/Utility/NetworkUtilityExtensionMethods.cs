/*
 * String extension that removes every double-quote character, so "\"abc\"" becomes abc. Calling it
 * on a null string throws NullReferenceException.
 */
using UnityEngine;
using System;
namespace MelvoLor.Utility
{
	public static class NetworkUtilityExtensionMethods
	{
			public static string RemoveQuotes(this string Value)
			{
				return Value.Replace("\"", "");
			}
	}

}
