// Stand-in for the maker's web services: a form of fields sent to one of the server's scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class EvvivanForm
{
	private Dictionary<string, string> fields = new Dictionary<string, string>();
	private string script;
	// The answer: line 0 is "OK", or "ERROR" with the reason on line 1.
	private string[] lines;
	
	public void AddField(string name, string value)
	{
		fields[name] = value;
	}
	
	// Each public field of plain type as "name.field".
	public void AddObject(string name, object obj)
	{
		foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
				fields[name + "." + field.Name] = Convert.ToString(field.GetValue(obj), CultureInfo.InvariantCulture);
		}
	}
	
	// Sent at once, for the signed-in player; the in-process server answers before this returns,
	// so yielding on the result (one frame) finds the answer in.
	public object Submit(string script)
	{
		this.script = script;
		lines = Evvivan.instance.server.Answer(script, fields, Evvivan.instance.profile.name).Split('\n');
		return null;
	}
	
	public bool OK()
	{
		return lines != null && lines[0] == "OK";
	}
	
	public string Error()
	{
		if (lines == null) return "not sent";
		return OK() ? string.Empty : lines[1];
	}
	
	public string[] GetLines()
	{
		return lines;
	}
	
	public void DebugInfo()
	{
		string text = "Form " + script + ":";
		foreach (KeyValuePair<string, string> pair in fields)
			text += "\n  " + pair.Key + " = " + pair.Value;
		text += "\nAnswer:\n" + (lines == null ? "(none)" : string.Join("\n", lines));
		Debug.Log(text);
	}
}
