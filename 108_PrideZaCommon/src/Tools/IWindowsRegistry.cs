/*
 * Abstraction of the Windows registry: two root keys, a disposable key type with the usual subkey
 * and value operations, and an enum of registry views.
 */
using System;

namespace PrideZa.Common.Tools;

public interface IWindowsRegistry
{
	IWindowsRegistryKey CurrentUser
	{
		get;
	}

	IWindowsRegistryKey LocalMachine
	{
		get;
	}
}

/// <summary>
/// Disposable, so keys opened or created through it can be released with a using statement.
/// </summary>
public interface IWindowsRegistryKey : IDisposable
{
	string Name
	{
		get;
	}

	int SubKeyCount
	{
		get;
	}
	int ValueCount
	{
		get;
	}

	WindowsRegistryView View
	{
		get;
	}

	void Close();

	IWindowsRegistryKey CreateSubKey(string subkey);

	void DeleteSubKey(string subkey);

	void DeleteSubKeyTree(string subkey);

	void DeleteValue(string name);

	void Flush();

	string[] GetSubKeyNames();

	object GetValue(string name);

	IWindowsRegistryKey OpenSubKey(string name);

	void SetValue(string name, object value);
}

public enum WindowsRegistryView
{
	Default = 0,
	Registry32 = 0x200,
	Registry64 = 0x100
}
