using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine keeps its state in statics.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes afresh and types its commands.
/// </summary>
static class Play
{
	/// <summary>
	/// Loads scene over saved ints given as "key=value"; no frame has run yet.
	/// </summary>
	public static void Start (string scene, params string[] prefs)
	{
		Engine.Reset ();
		Example.Register ();
		foreach (string[] pair in prefs.Select (p => p.Split ('=')))
			PlayerPrefs.SetInt (pair [0], int.Parse (pair [1]));
		Engine.Load (scene);
	}

	public static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Example.Run (line);
	}

	public static T Get<T> (string name) where T : Component
	{
		return Example.Named (name).GetComponent<T> ();
	}

	public static int Count (string name)
	{
		return Engine.Objects.Count (o => o.name == name);
	}
}
