/*
 * Lays out a row-major grid of slot positions inside a rectangle and snaps added GameObjects into
 * them in insertion order. Slots are rebuilt whenever the cell size, size, bounds or transform
 * position change, but only if a cell size has been set. Leftover space is spread as extra margin
 * between cells. AddElement reparents each element to the grid and offsets it by its BoundsObject
 * offset so that its visual center sits on the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


/// <summary>
/// Update also runs in the editor, so moving the grid while editing rebuilds the slots.
/// </summary>
[ExecuteInEditMode()]
public class Grid : MonoBehaviour
{
	public Vector2 elementMargin;
	public float depthElementOffset = -0.1f;

	/// <summary>
	/// Slot centers indexed [column, row]; row 0 is the top row.
	/// </summary>
	private Vector3 [,] gridSlots;
	private Bounds currentBounds;
	private Vector3 lastPosition;

	private List<GameObject> boundElements = new List<GameObject>();
	private Bounds gridMaxBounds = new Bounds(Vector3.zero, Vector3.zero);
	private Bounds gridCellSize;

	public Bounds GridBounds {
		get {
			return gridMaxBounds;
		}
		set {
			gridMaxBounds = new Bounds(value.center,value.size);
			CalculateGridSlots();
		}
	}
	public Vector2 Size {
		get {
			return new Vector2(gridMaxBounds.size.x,gridMaxBounds.size.y);
		}
		set {

			// Re-centers the grid on the transform with zero depth, whatever center it had before.
			gridMaxBounds = new Bounds(transform.position, new Vector3(value.x, value.y, 0));
			CalculateGridSlots();
		}
	}
	public Bounds GridCellSize {
		get {
			return gridCellSize;
		}
		set {
			gridCellSize = value;
			CalculateGridSlots();
		}
	}
	public int GridCapacity {

		get {
			if(gridSlots != null){
				
				return gridSlots.Length;
			}
			return 0;
		}
	}
	public List<GameObject> Elements {

		get {
			return boundElements;
		}
	}
	
	void Update() {

		// Only a position change triggers a rebuild; the existing size is kept.
		if(lastPosition != transform.position) {
			lastPosition = transform.position;

			gridMaxBounds = new Bounds(transform.position, new Vector3(Size.x, Size.y, 0));
			CalculateGridSlots();
		}
	}

	void OnDrawGizmosSelected() {

		if(gridMaxBounds != default(Bounds)){
			
			ParkingGame.Util.DrawBounds(gridMaxBounds, Color.yellow);
		}

		if(gridSlots != null){
			for(int y=0;y<gridSlots.GetLength(1);y++){
				for(int x=0;x<gridSlots.GetLength(0);x++){
					
					ParkingGame.Util.DrawBounds(new Bounds(gridSlots[x,y],gridCellSize.size), Color.blue);
				}
			}
		}
	}

	/// <summary>
	/// Example: gridSize (10,6), margin (1,1) and elementSize (2,2) give slots of 3x3, and
	/// (int)3.33 * (int)2 = 6.
	/// </summary>
	public static int CalculateGridCapacity(Vector2 gridSize, Vector2 margin, Vector2 elementSize) {
		
		Vector2 slotSize = elementSize + margin;

		return (int)(gridSize.x / (slotSize[0])) * (int)(gridSize.y / (slotSize[1]));
	}

	private void CalculateGridSlots(){

		// Without a cell size no slots are built, so GridCapacity stays 0 and AddElement rejects
		// everything.
		if(GridCellSize == default(Bounds)){
			return;
		}

		Vector2 cellSize = CalculateCellSize(elementMargin);
		// Number of whole cells that fit across and down.
		int[] s = new int[] {(int)(gridMaxBounds.size.x / cellSize[0]), (int)(gridMaxBounds.size.y / cellSize[1])};
		// Leftover space per cell. Example: width 10 and cell width 3 give 3 columns, leftover 1,
		// so each column gains 1/3.
		Vector2 addMargin = new Vector2((gridMaxBounds.size[0] - s[0] * cellSize[0])/s[0], (gridMaxBounds.size[1] - s[1] * cellSize[1])/s[1]);

		cellSize = CalculateCellSize(elementMargin + addMargin);
		// Center of the top-left cell, pushed in depth by depthElementOffset so elements sit in
		// front of the grid plane.
		Vector3 start = new Vector3(gridMaxBounds.min.x + cellSize[0]/2,gridMaxBounds.max.y - cellSize[1]/2, gridMaxBounds.center.z + depthElementOffset);
	
		gridSlots = new Vector3 [s[0], s[1]];

		for(int y=0;y<gridSlots.GetLength(1);y++){
			for(int x=0;x<gridSlots.GetLength(0);x++){
				// Columns step right and rows step down from the top-left start.
				gridSlots[x,y] = start + new Vector3(cellSize[0] * x, -cellSize[1] * y);
			}
		}
	}

	private Vector2 CalculateCellSize(Vector2 margin) {
		return new Vector2(GridCellSize.size.x + margin.x, GridCellSize.size.y + margin.y);
	}

	//public method
	public bool AddElement(GameObject boundsObject) {

		// Over capacity the element is not added and the method returns false.
		if(GridCapacity > boundElements.Count) {
			boundElements.Add(boundsObject);
			boundsObject.transform.parent = transform;

			// The new element takes the slot matching its index in the list.
			int[] coord = GetGridCoordinates(boundElements.Count-1);
			
			// Requires a BoundsObject on the element; adding its offset puts the element's bounds
			// center on the slot.
			boundsObject.transform.position = gridSlots[coord[0],coord[1]] + boundsObject.GetComponent<BoundsObject>().TransformOffset;
		}
		else {
			Debug.Log(name +" ------ OVER CAPACITY");
			return false;
		}
		
		return true;
	}

	public void Clear() {

		// Only empties the list; the objects stay parented and in place, and the next AddElement
		// reuses slot 0.
		boundElements.Clear();
	}

	//helpers
	private int [] GetGridCoordinates(int elementId){
		
		int elementsX = (int)gridSlots.GetLength(0);

		// Row-major: with 3 columns, index 7 gives y = 2 and x = 1.
		int y = elementId / elementsX;
		int x = elementId - y * elementsX;

		return new int[2]{x,y};
	}
}


/// <summary>
/// Per-side padding that BoundsObject adds to its computed box.
/// </summary>
[Serializable]
public class Margin {
	
	public float marginTop;
	public float marginBottom;
	public float marginLeft;
	public float marginRight;
}
