/*
 * Extension methods that return a Transform's direct children sorted by name, optionally filtered
 * to those that have a component named by a string. Each method builds an array with GetChild and
 * orders it with LINQ OrderBy on the name. The component variants filter that sorted array, so
 * indexOrder always counts in name order, not hierarchy order.
 */
using UnityEngine;
using System.Linq;

public static class GetChildExtension
{
	/// <summary>
	/// Returns the child at position indexOrder in name order; e.g. children B, A, C with index 0
	/// give A. An index at or past childCount throws.
	/// </summary>
	public static Transform GetChildByName(this Transform trans, int indexOrder)
	{
		Transform[] childTransformArray = new Transform[trans.childCount];
		
		for(int i = 0; i < childTransformArray.Length ; i++)
		{
			childTransformArray[i] = trans.GetChild(i);
		}
		
		// OrderBy is stable, so children with equal names keep their hierarchy order relative to
		// each other.
		childTransformArray = childTransformArray.OrderBy(t => t.name).ToArray();
		
		return childTransformArray[indexOrder];
	}
	
	public static Transform[] GetChildsByName(this Transform trans)
	{
		Transform[] childTransformArray = new Transform[trans.childCount];
		
		for(int i = 0; i < childTransformArray.Length ; i++)
		{
			childTransformArray[i] = trans.GetChild(i);
		}
		
		childTransformArray = childTransformArray.OrderBy(t => t.name).ToArray();
		
		return childTransformArray;
	}
	
	/// <summary>
	/// indexOrder counts only the matching children; e.g. if only the second and third children by
	/// name match, index 0 returns the second.
	/// </summary>
	public static Transform GetChildByComponent(this Transform trans, string type, int indexOrder)
	{
		var _transArray = new System.Collections.Generic.List<Transform>();

		Transform[] childTransformArray = GetChildsByName(trans);
		
		//Assign the childs to the list
		for(int i=0; i<trans.childCount; i++)
		{
			// GetComponent(string) gives null when the component is absent, and Unity's
			// object-to-bool conversion treats that as false.
			if(childTransformArray[i].GetComponent(type))
			{
				 _transArray.Add(childTransformArray[i]);
			}
		}
		return _transArray[indexOrder];
	}
	
	public static Transform[] GetChildsByComponent(this Transform trans, string type)
	{
		var _transArray = new System.Collections.Generic.List<Transform>();
		
		Transform[] childTransformArray = GetChildsByName(trans);
		
		//Assign the childs to the list
		for(int i=0; i<trans.childCount; i++)
		{
			if(childTransformArray[i].GetComponent(type))
			{
				_transArray.Add(childTransformArray[i]);
			}
		}

		// Convert List to fixed Array
		Transform[] _finalTransArray = new Transform[_transArray.Count];
		// Copies the list into an array of exactly the right size, which is empty when no child
		// matches.
		for(int i = 0; i < _finalTransArray.Length ; i++)
		{
			_finalTransArray[i] = _transArray[i];
		}

		return _finalTransArray;
	}
}
