using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// Set up like any inspector field: Invoke calls the method named here on the target's scripts, where it is marked
/// [Signal], private or not.
/// </summary>
[Serializable]
public class Signal {

	public GameObject target;
	
	public string method;
	
	public void Invoke()
	{
		foreach(Component script in target.GetComponents(typeof(MonoBehaviour)))
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			
			// A method without [Signal] is not called.
			if(info != null && info.IsDefined(typeof(SignalAttribute), true))
			{
				info.Invoke(script, null);
			}
		}
	}
}

/// <summary>
/// Marks a method that a Signal may call.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class SignalAttribute : Attribute {
}
