/*
 * A radar marker that can track one detected object, copying that object's X and Z in each
 * LateUpdate while keeping its own height. Assigning ObjectPointed copies the object's
 * updateRadarPosition flag. AllowUpdatePosition can override it afterwards.
 */
using System;
using UnityEngine;

[Serializable]
public class MRRadarPointer : MonoBehaviour 
{
   private bool updatePosition;

   //Initial pointer position, without Y.
   private Vector3 tmpPosition = Vector3.zero;

   public Radar3DObjectType pointerType;

   //Radar pointer to show for various Object Types:
   public Renderer[] pointerRenderers;

   private MRObjectDetectedOnRadar _objectPointed;
   /// <summary>
   /// Cached in Start, which Unity runs before the first LateUpdate.
   /// </summary>
   private Transform thisTransform;

   public MRObjectDetectedOnRadar ObjectPointed 
   {
      get
      {
         return this._objectPointed;
      }

      set
      {
         this._objectPointed = value;
         // Assigning null keeps the previous updatePosition value, but LateUpdate stops moving the
         // pointer while the object is null.
         if (this._objectPointed != null)
         {
            this.updatePosition = this._objectPointed.updateRadarPosition;
         }
      }
   }

   //Initialization:
   //--------------------------------------------------------------------
	void Start () 
   {
      this.thisTransform = this.transform;

	}

   public void AllowUpdatePosition(bool allowUpdatePosition)
   {
      this.updatePosition = allowUpdatePosition;
   }

   private void LateUpdate()
   {
      //X and Z follow, mantaining the Y.
      if (this.updatePosition && this._objectPointed != null)
      {
         this.tmpPosition.Set(
            this._objectPointed.transform.position.x,
            this.thisTransform.position.y,
            this._objectPointed.transform.position.z);

         this.thisTransform.position = this.tmpPosition;
      }
   }
}
