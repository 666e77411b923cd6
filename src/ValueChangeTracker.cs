/*
 * Keeps a value's history as a list of timed changes and answers what the value was at a given
 * time. Changes are appended in call order, and lookup and trimming assume ascending times.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ValueChangeTracker<T>
{
	[Serializable]
	public class ValueChange<U>
	{
		public float atTime;
		public U toValue;

		public ValueChange (float _atTime, U _toValue){
			atTime = _atTime;
			toValue = _toValue;
		}
	}

	public List<ValueChange<T>> valueChanges;

	public ValueChangeTracker(){
		valueChanges = new List<ValueChange<T>> ();	
	}

	public ValueChangeTracker(T _startValue):this(){
		AddChange (0f, _startValue);
	}
		
	public void AddChange(float _atTime, T _toValue){
		valueChanges.Add (new ValueChange<T> (_atTime, _toValue));
	}

	/// <summary>
	/// Returns the last change at or before _time, stopping at the first later one: with changes
	/// (0, false) and (2.5, true), time 1 gives false, time 3 gives true, and a time before the
	/// first change gives default(T).
	/// </summary>
	public T GetValue(float _time){

		T value = default (T);

		for (int i = 0; i<valueChanges.Count; i++) {
			if (valueChanges [i].atTime > _time) {
				break;
			}
				
			value = valueChanges[i].toValue;
		}

		return	 value;
	}
		
	public void RemoveToTime(float _toTime){
		for (int i = 0; i < valueChanges.Count; i++) {
			if (valueChanges [i].atTime > _toTime) {
				valueChanges.RemoveRange (i, valueChanges.Count - i);
				break;
			}
		}		
	}

	public override string ToString ()
	{
		string nfo = string.Empty;
		for(int i = 0; i<valueChanges.Count; i++){
			nfo += i + ". atTime " + valueChanges[i].atTime + " toValue " + valueChanges[i].toValue + "\n";
		}
		return string.Format ("[IntStateChanges, Count = "+valueChanges.Count+"]:\n"+nfo);
	}
}
