/*
 * Manages a row of color swatches, one GarageColor per child transform, with each swatch's child
 * index as its id. Awake wires each swatch's press event. Start either links the list to
 * GarageManager vehicle changes and selects the current vehicle's color, or hides the list and its
 * indicator when color picking is off. A press moves an animated indicator, stores the id on the
 * current vehicle and raises GarageVehicleColorChanged.
 */
using UnityEngine;
using System;

namespace Garage
{
	public class GarageColorsList : MonoBehaviour
	{
		private static GarageColorsList instance;
		
		public static GarageColorsList Instance
		{
			get
			{
				if (instance == null)
				{
					// Found lazily on first access, and stays null if no such component exists in
					// the scene.
					instance = FindObjectOfType(typeof(GarageColorsList)) as GarageColorsList;
				}
				
				return instance;
			}
		}
		
		public GameObjectAnimation currentColorIndicatorAnimation;
		
		private GarageColor[] garageColors;
		
		/// <summary>
		/// id is a child index, so values outside 0 to childCount-1 throw.
		/// </summary>
		public Color GetColor(int id)
		{
			return garageColors[id].ColorValue;
		}
		
		private void Awake()
		{
			garageColors = new GarageColor[this.transform.childCount];
			
			for (int i = 0; i < garageColors.Length; i++)
			{
				garageColors[i] = this.transform.GetChild(i).GetComponent<GarageColor>();
				garageColors[i].Init(i);
				garageColors[i].GarageColorButtonPressed += HandleGarageColorButtonPressed;
			}
		}

		private void Start ()
		{
			InitParams();
		}

		private void InitParams()
		{
			if (GarageManager.Instance.colorPicker)
			{	
				GarageManager.Instance.GarageVehicleChanged += HandleGarageVehicleChange;
				// Runs the press handler once so the indicator, the vehicle's stored id and
				// listeners all start in step with the current vehicle.
				HandleGarageColorButtonPressed(GarageVehiclesList.Instance.CurrentGarageVehicle.CurrentColorID);
			}
			else
			{
				currentColorIndicatorAnimation.gameObject.SetActive(false);
				this.gameObject.SetActive(false);
			}
		}
		
		private void OnDestroy()
		{
			if (GarageManager.Instance != null)
			{
				GarageManager.Instance.GarageVehicleChanged -= HandleGarageVehicleChange;
			}
			
			for (int i = 0; i < garageColors.Length; i++)
			{
				if (garageColors[i] != null)
				{
					garageColors[i].GarageColorButtonPressed -= HandleGarageColorButtonPressed;
				}
			}
		}
		
		private void HandleGarageVehicleChange(GarageVehicle garageVehicle)
		{
			// Swatch 0 always shows the selected vehicle's default color. The indicator moves here
			// without writing the id back or raising the event.
			garageColors[0].ColorValue = garageVehicle.defaultColor;
			
			MoveCurrentColorIndicator(garageVehicle.CurrentColorID);
		}
		
		private void HandleGarageColorButtonPressed(int id)
		{
			MoveCurrentColorIndicator(id);
			
			GarageVehiclesList.Instance.CurrentGarageVehicle.CurrentColorID = id;
			
			OnGarageVehicleColorChanged(id);
		}
		
		private void OnGarageVehicleColorChanged(int id)
		{
			if (GarageVehicleColorChanged != null)
			{
				GarageVehicleColorChanged(id);
			}
		}
		
		private void MoveCurrentColorIndicator(int id)
		{
			currentColorIndicatorAnimation.Stop();
			// The first animation track restarts from the indicator's current spot, so an
			// interrupted move does not jump back.
			currentColorIndicatorAnimation.animationData[0].positionFrom = currentColorIndicatorAnimation.transform.localPosition;
			
			Vector3 positionTo = garageColors[id].transform.localPosition;
			// Keeps the indicator's own depth, so only x and y follow the swatch.
			positionTo.z = currentColorIndicatorAnimation.transform.localPosition.z;
			
			currentColorIndicatorAnimation.animationData[0].positionTo = positionTo;
			currentColorIndicatorAnimation.Play();
		}
		
		public Action<int> GarageVehicleColorChanged;
	}
}
