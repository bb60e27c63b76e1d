/*
 * Keeps two string-keyed tables of item handlers, one whose handlers take an int and one whose
 * handlers take nothing. ItemManager fills them on enable and empties them on disable. Lookups
 * return the stored delegate for the caller to invoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FiniteStateMachine
{
    Dictionary<string, Action<int>> mItemFunction = new Dictionary<string, Action<int>>();
    Dictionary<string, Action> mItemCloseFunction = new Dictionary<string, Action>();
    public FiniteStateMachine()
    {
    }
    public void Register(string stateName, Action<int> ItemDelegate)
    {
        // Dictionary.Add throws if stateName is already registered, so each Register needs a
        // matching Remove before it is repeated.
        mItemFunction.Add(stateName, ItemDelegate);
    }
    public void CloseFunctionRegister(string stateName, Action ItemDelegate)
    {
        mItemCloseFunction.Add(stateName, ItemDelegate);
    }

    public Action<int> GetStateFunction(string stateName)
    {
        // Throws KeyNotFoundException for an unregistered name.
        return mItemFunction[stateName];
    }
    public Action GetCloseStateFunction(string stateName)
    {
        return mItemCloseFunction[stateName];
    }
    public void Remove(string stateName)
    {
        Action<int> func;
        // Missing names are ignored, so a second call for the same name has no effect.
        if (mItemFunction.TryGetValue(stateName, out func))
            mItemFunction.Remove(stateName);
    }

    public void CloseRemove(string stateName)
    {
        Action func;
        if (mItemCloseFunction.TryGetValue(stateName, out func))
            mItemCloseFunction.Remove(stateName);
    }
}
