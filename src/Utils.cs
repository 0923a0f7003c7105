/*
 * Wraps Resources loading: Load turns a missing asset into a FileNotFoundException, and LoadAsync
 * passes the call straight through.
 */
using System;
using System.IO;
using UnityEngine;

namespace Utils
{
	public class UtilityClass
	{
		/// <summary>
		/// Throws when there is no such asset.
		/// </summary>
		public static T Load<T>(string _path) where T : UnityEngine.Object
		{
			T _asset = Resources.Load<T>(_path);
			if (null == _asset)
			{
				throw new FileNotFoundException("No asset at Resources/" + _path);
			}
			return _asset;
		}

		public static ResourceRequest LoadAsync(string _path, Type _type)
		{
			return Resources.LoadAsync(_path, _type);
		}
	}
}
