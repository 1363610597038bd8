using System;

/// <summary>
/// A callback with the string (and, when given, the number) it is to be called about; casInteger
/// stays -44231 when no number was given.
/// </summary>
public class CallbackAndString
{
	public Action<bool, CallbackAndString> callback;
	public string casString;
	public int casInteger = -44231;

	public CallbackAndString(Action<bool, CallbackAndString> callback, string casString)
	{
		this.callback = callback;
		this.casString = casString;
	}

	public CallbackAndString(Action<bool, CallbackAndString> callback, string casString, int casInteger) : this(callback, casString)
	{
		this.casInteger = casInteger;
	}
}
