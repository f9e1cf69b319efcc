using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts the player on a fresh data folder, as `dotnet run --project player` does.</summary>
public sealed class Play
{
	public readonly StringWriter Output = new StringWriter();
	public readonly Player Player;
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "spatial-test-" + Guid.NewGuid().ToString("N"));

	public Play()
	{
		Host.Reset();
		ResetStatics(typeof(App).Assembly, typeof(Soomla.Store.StoreInventory).Assembly, typeof(SmartLocalization.LanguageManager).Assembly);
		Host.DataPath = DataPath;
		Player = new Player(Output);
		Player.Start();
	}

	/// <summary>The static fields' initial values, read when the test assembly loads, before any test
	/// runs: .NET does not run a type initializer again, so invoking it restores nothing.</summary>
	static readonly Dictionary<FieldInfo, object> sInitial = new Dictionary<FieldInfo, object>();

	[ModuleInitializer]
	internal static void ReadInitialStatics()
	{
		foreach (Assembly a in new[] { typeof(App).Assembly, typeof(Soomla.Store.StoreInventory).Assembly, typeof(SmartLocalization.LanguageManager).Assembly })
		{
			foreach (Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters || t.Name.StartsWith("<") || t.TypeInitializer == null)
				{
					continue;
				}
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.IsLiteral || f.IsInitOnly ? null : f.GetValue(null);
					// Collections are made anew for each run, others (numbers, strings, items) kept.
					if (v != null && !(v is IEnumerable && !(v is string)))
					{
						sInitial[f] = v;
					}
				}
			}
		}
	}

	/// <summary>A fresh process's static state: every static field back to its initial value.</summary>
	static void ResetStatics(params Assembly[] pAssemblies)
	{
		foreach (Assembly a in pAssemblies)
		{
			foreach (Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters || t.Name.StartsWith("<"))
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly)
					{
						object v;
						f.SetValue(null, sInitial.TryGetValue(f, out v) ? v : f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					}
				}
			}
		}
	}

	public string Text { get { return Output.ToString(); } }

	public Play Do(params string[] pCommands)
	{
		foreach (string c in pCommands)
		{
			Player.Execute(c);
		}
		return this;
	}
}
