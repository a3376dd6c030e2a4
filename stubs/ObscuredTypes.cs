// Small working replacement for the anti-cheat library's obscured types and prefs. The real library
// obscures values in memory and on disk; this one keeps plain values, encodes nothing and holds no
// decoder. ObscuredPrefs stores straight into PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
  public struct ObscuredInt
  {
    int value;
    public static implicit operator ObscuredInt(int v) => new ObscuredInt { value = v };
    public static implicit operator int(ObscuredInt v) => v.value;
    public override string ToString() => value.ToString();
  }

  public struct ObscuredFloat
  {
    float value;
    public static implicit operator ObscuredFloat(float v) => new ObscuredFloat { value = v };
    public static implicit operator float(ObscuredFloat v) => v.value;
    public override string ToString() => value.ToString();
  }

  public struct ObscuredBool
  {
    bool value;
    public static implicit operator ObscuredBool(bool v) => new ObscuredBool { value = v };
    public static implicit operator bool(ObscuredBool v) => v.value;
    public override string ToString() => value.ToString();
  }

  public sealed class ObscuredString
  {
    readonly string value;
    ObscuredString(string v) { value = v; }
    public static implicit operator ObscuredString(string v) => v == null ? null : new ObscuredString(v);
    public static implicit operator string(ObscuredString v) => v?.value;
    public static bool operator ==(ObscuredString a, ObscuredString b) => a?.value == b?.value;
    public static bool operator !=(ObscuredString a, ObscuredString b) => !(a == b);
    public static bool operator ==(ObscuredString a, string b) => a?.value == b;
    public static bool operator !=(ObscuredString a, string b) => !(a == b);
    public override bool Equals(object o) => o is ObscuredString s && s.value == value || o is string t && t == value;
    public override int GetHashCode() => value.GetHashCode();
    public override string ToString() => value;
  }

  public static class ObscuredPrefs
  {
    public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
    public static int GetInt(string key) => PlayerPrefs.GetInt(key);
    public static void SetInt(string key, int v) => PlayerPrefs.SetInt(key, v);
    public static string GetString(string key) => PlayerPrefs.GetString(key);
    public static void SetString(string key, string v) => PlayerPrefs.SetString(key, v);
  }
}
