using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

	/// <summary>The start, then a new user made and saved as CreateUser makes one in the trial; with
	/// pBought the whole content bought by the test's own purchase call, as the store reports one.</summary>
	public static Play WithUser(bool pBought = false)
	{
		Play play = new Play().Do("wait 20");
		User user = new User("Ema", "cat", true, DateTime.UtcNow);
		user.ReachedPlayScene = PlaySceneType.JourneyThereTrial;
		user.SaveUser();
		UserManager.SUsers.AddFirst(user);
		UserManager.CurrentUser = user;
		if (pBought)
		{
			Soomla.Store.StoreEvents.RaiseMarketPurchase(Economy.WholeContentItem, string.Empty, null);
			play.Do("wait 3");
		}
		return play;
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
