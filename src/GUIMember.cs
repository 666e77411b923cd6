using System;
using UnityEngine;

public abstract class GUIMember : TouchSurface {

	public Action<GUIMember,bool> ActiveStateChanged;

	public virtual void Initialize(){

	}

	protected virtual void OnEnable(){
		// Enable and disable both report activeInHierarchy, so listeners get the new active state.
		OnActiveStateChanged();
	}

	protected virtual void OnDisable(){
		OnActiveStateChanged();
	}

	protected void OnActiveStateChanged() {
		if(ActiveStateChanged != null) {
			
			ActiveStateChanged(this,gameObject.activeInHierarchy);
		}
	}

}
