// Stands in for Anti-Cheat Toolkit (Code Stage, namespace CodeStage.AntiCheat.ObscuredTypes): ObscuredInt/Float/Bool/String and
// ObscuredPrefs. Nothing is encrypted here: the obscured types hold their plain value, ObscuredPrefs keeps typed values in PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		readonly int value;

		ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.value; }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
		public override bool Equals(object obj) { return obj is ObscuredInt && ((ObscuredInt)obj).value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	public struct ObscuredFloat
	{
		readonly float value;

		ObscuredFloat(float value) { this.value = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.value; }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && ((ObscuredFloat)obj).value.Equals(value); }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	public struct ObscuredBool
	{
		readonly bool value;

		ObscuredBool(bool value) { this.value = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.value; }

		public override string ToString() { return value.ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredBool && ((ObscuredBool)obj).value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	public sealed class ObscuredString
	{
		readonly string value;

		ObscuredString(string value) { this.value = value; }

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.value; }

		// Compares the texts; a null ObscuredString equals only null.
		public static bool operator ==(ObscuredString a, ObscuredString b)
		{
			if (ReferenceEquals(a, b)) return true;
			if ((object)a == null || (object)b == null) return false;
			return a.value == b.value;
		}

		public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

		public override string ToString() { return value; }
		public override bool Equals(object obj) { return obj is ObscuredString && this == (ObscuredString)obj; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	/// <summary>
	/// Keys and values go to PlayerPrefs unchanged, so an entry here is the same entry that plain
	/// PlayerPrefs sees under that key; the real ObscuredPrefs encrypts the key names as well as
	/// the values.
	/// </summary>
	public static class ObscuredPrefs
	{
		public static bool GetBool(string key, bool defaultValue = false)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultValue;
		}

		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }

		public static float GetFloat(string key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(key, defaultValue); }

		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
		public static void Save() { PlayerPrefs.Save(); }
	}
}
