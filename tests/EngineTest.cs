using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine stand-in: no objects, time 0, empty PlayerPrefs, billing unpaid.
public abstract class EngineTest : IDisposable
{
	protected readonly List<string> Logs = new List<string>();

	protected EngineTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		BillingService.AnswerPaid = false;
		Application.logMessageReceived += OnLog;
	}

	void OnLog(string condition, string stackTrace, LogType type) { Logs.Add(condition); }

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		Host.Reset();
	}

	// Adds a component to a new object and lets the caller wire its fields before Awake, as a scene does.
	protected static T Make<T>(string name = null, Action<T> wire = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (wire != null) wire(c);
		go.SetActive(true);
		return c;
	}
}
