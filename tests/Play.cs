using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					}
				}
				if (t.TypeInitializer != null)
				{
					// Reflection no longer reruns a type initializer that has run; a direct call does.
					DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
					ILGenerator il = cctor.GetILGenerator();
					il.Emit(OpCodes.Call, t.TypeInitializer);
					il.Emit(OpCodes.Ret);
					cctor.Invoke(null, null);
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
