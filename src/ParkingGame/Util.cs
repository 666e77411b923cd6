/*
 * Static helpers for a Unity game: platform and screen checks, time-based ids, mesh and texture
 * building, layer and component lookups over transform hierarchies, bounds merging, collider
 * copying and coroutine waits. The only shared state is the cached platform flag and the separator
 * character, which ColorToString writes and ColorFromString reads, so the two must agree. The
 * methods do not call one another in any required order. Mesh, texture and transform helpers touch
 * Unity objects and so must run on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Collections;


using System.Linq;
using ParkingGame.Gameplay;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

namespace ParkingGame
{
	public static class Util
	{
		/// <summary>
		/// ColorToString and ColorFromString both split on this character, so changing it makes
		/// strings saved earlier come back as white.
		/// </summary>
		public static char separator = (char) 30;

		/// <summary>
		/// Null until the first IsInEditor call, then holds that call's result for the rest of the
		/// run.
		/// </summary>
		static bool? isEditor;
		
		public static bool IsInEditor()
		{
			// The platform check runs once; later calls return the cached value. It is true for
			// the Windows and macOS editors and also for the Windows and macOS standalone players.
			if(isEditor == null)
			{
				isEditor = Application.platform == RuntimePlatform.WindowsEditor ||
					Application.platform == RuntimePlatform.OSXEditor ||
					Application.platform == RuntimePlatform.WindowsPlayer ||
					Application.platform == RuntimePlatform.OSXPlayer;
			}
			
			return isEditor.Value;
		}
		
		public static int CreateUniqueId()
		{
			// Random.Range with int arguments excludes the upper bound, so the timestamp gets 0 to
			// 999999 added; two calls in the same millisecond can still return the same id.
			int timeStamp = TimeStamp() + UnityEngine.Random.Range(0, 1000000);			
			return timeStamp;
		}
		
		public static int TimeStamp()
		{
			// Milliseconds from the 1970 epoch, with both the epoch and the current time taken in
			// local time, narrowed through long to int.
			return (int)(long)(DateTime.Now - new DateTime(1970, 1, 1, 0 ,0, 0, 0).ToLocalTime()).TotalMilliseconds;
		}
		
		public static bool Contains(Rect rect, Vector2 position)
		{
			// Edges count as inside. An axis is only tested when min is not greater than max, so a
			// rect with negative width accepts any x: with x 10 and width -5, xMin is 10 and xMax
			// is 5, and any x passes.
			if ( rect.xMin <= rect.xMax )
			{
				if (position.x < rect.xMin || position.x > rect.xMax)
					return false;
			}
			
			if ( rect.yMin <= rect.yMax )
			{
				if (position.y < rect.yMin || position.y > rect.yMax)
					return false;
			}
			
			return true;
		}
		
		public static float Sign(float value)
		{
			// Zero maps to 1 here, so the result is never 0.
			return Sign(value, 1f);
		}
		
		public static Mesh CreateMeshCopy( Mesh sourceMesh )
		{		
			// Only the vertices, uv, colors and triangles are copied, and the mesh gets the same
			// name. Vertices are assigned before triangles so the triangle indices are checked
			// against a vertex array that is already filled.
			Mesh m = new Mesh();
			m.name = sourceMesh.name;
			m.Clear();
			m.vertices = sourceMesh.vertices;
			m.uv = sourceMesh.uv;
			m.colors = sourceMesh.colors;
			m.triangles = sourceMesh.triangles;
			
			return m;
		}
		
		public static bool IsLoMemory(int memory = 512)
		{
			// systemMemorySize is in megabytes, and 0 means the size could not be read, which
			// counts as not low. With the default of 512, a device reporting 512 counts as low and
			// one reporting 513 does not.
			if(SystemInfo.systemMemorySize == 0)
				return false;
			
			return SystemInfo.systemMemorySize <= memory;
		}
		
		public static void setBackStandardShaderRenderQueue(Material material)
		{		
			if(material.HasProperty("_Mode")) 
			{
				float mode = material.GetFloat("_Mode");
				// The tolerance of 0.1 compares the float _Mode to whole numbers. Modes 2 and 3
				// (Fade and Transparent in the Standard shader) get the transparent queue 3000,
				// mode 1 (Cutout) gets the alpha-test queue 2450, and any other value gets the
				// geometry queue 2000.
				if ( Math.Abs(mode - 2) < 0.1 || Math.Abs(mode - 3) < 0.1 )
				{
					material.renderQueue = 3000;
				}
				else if (Math.Abs(mode - 1) < 0.1)
				{
					material.renderQueue = 2450;
				}
				else
				{
					material.renderQueue = 2000;
				} 
			}
		}
		
		public static bool IsScreenHD()
		{
			// Min and max make the check the same in portrait and landscape. Both comparisons are
			// strict, so 1024x768 fails and 2048x1536 passes.
			int smallerSide = Mathf.Min(Screen.width,Screen.height); 
			int greaterSide = Mathf.Max(Screen.width,Screen.height); 
			
			return smallerSide > 768 && greaterSide > 1024;
		}
		
		public static bool IsScreenBig()
		{
			int smallerSide = Mathf.Min(Screen.width,Screen.height); 
			int greaterSide = Mathf.Max(Screen.width,Screen.height); 
			// 1024x768 passes here, because 768 > 700 and 1024 > 1000, although it fails
			// IsScreenHD.
			return smallerSide > 700 && greaterSide > 1000;	
		}
		
		public static void SetMeshColors(Mesh mesh, Color col)
		{
			// Every vertex gets the same colour, and the colours array length matches the vertex
			// count.
			Color[] meshColors = new Color[mesh.vertices.Length];
			for(int i = 0; i < mesh.vertices.Length; ++i)			
				meshColors[i] = col;
			
			mesh.colors = meshColors;
		}
		
		public static Vector3 TranslatePointerPosition(Camera camera, Vector3 pointer)
		{
			Vector3 pointerPoint = Vector3.zero;
			pointerPoint = camera.ScreenToWorldPoint(pointer);
			// The depth from ScreenToWorldPoint is replaced, so the point sits one world unit past
			// the camera's z whatever z the pointer had.
			pointerPoint.z = camera.transform.position.z + 1f;
			return pointerPoint;
		}
		
		public static void DrawBounds(Bounds bounds, Color col )
		{
			Debug.DrawLine(new Vector3(bounds.max.x, bounds.max.y, bounds.center.z), new Vector3( bounds.min.x, bounds.max.y, bounds.center.z ), col );
			Debug.DrawLine(new Vector3(bounds.max.x, bounds.max.y, bounds.center.z), new Vector3( bounds.max.x, bounds.min.y, bounds.center.z ), col );
			Debug.DrawLine(new Vector3(bounds.min.x, bounds.max.y, bounds.center.z), new Vector3( bounds.min.x, bounds.min.y, bounds.center.z ), col );
			Debug.DrawLine(new Vector3(bounds.min.x, bounds.min.y, bounds.center.z), new Vector3( bounds.max.x, bounds.min.y, bounds.center.z ), col );	
			// The four lines above outline the box in the plane of its centre's z, and this line
			// adds the full 3D diagonal from min to max.
			Debug.DrawLine(bounds.min, bounds.max, col);
		}
		
		public static void DrawRect( Rect rect, Color col, float depth )
		{
			Debug.DrawLine(new Vector3(rect.xMax, rect.yMax,depth), new Vector3( rect.xMin, rect.yMax, depth ), col );
			Debug.DrawLine(new Vector3(rect.xMax, rect.yMax, depth), new Vector3( rect.xMax, rect.yMin, depth ), col );
			Debug.DrawLine(new Vector3(rect.xMin, rect.yMax, depth), new Vector3( rect.xMin, rect.yMin, depth ), col );
			Debug.DrawLine(new Vector3(rect.xMin, rect.yMin, depth), new Vector3( rect.xMax, rect.yMin, depth ), col );	
		}
		
		public static void ResetTransform(Transform transform)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			transform.localRotation = Quaternion.identity;
		}
		
		public static void MoveToLayer(Transform root, int layer)
		{
			// Uses an explicit stack instead of recursion and visits the root and every
			// descendant, inactive ones included, since iterating a Transform yields all of its
			// direct children.
			var stack = new Stack<Transform>();
			stack.Push(root);
			while (stack.Count != 0)
			{
				var parent = stack.Pop();
				parent.gameObject.layer = layer;
				foreach(Transform child in parent)
				{
					stack.Push(child);
				}
			}
		}
		
		public static Color ColorFromString(string serial)
		{
			// At least three fields are needed; any extra fields after blue are ignored.
			string[] split = serial.Split(separator);
			
			if(split.Length > 2)
			{
				try
				{
					// float.Parse uses the current culture, and any parse failure falls through to
					// white; alpha is always 1. For example, "0.5", "1" and "0" joined by the
					// separator give (0.5, 1, 0, 1).
					return new Color(float.Parse(split[0]), float.Parse(split[1]), float.Parse(split[2]) );
				}
				catch
				{}
				
			}
			
			return Color.white;
		}
		
		public static string ColorToString( Color color )
		{
			// Alpha is not written. The numbers use the current culture's format, which matches
			// the parsing in ColorFromString on the same culture.
			return color.r.ToString() + separator + color.g.ToString()+ separator + color.b.ToString() ;
		}
		
		public static float Sign(float value, float defaultWhenZero)
		{
			if(value > 0f)
				return 1;
			else if(value < 0f)
				return -1;
			
			// With value 0 the caller's default is returned, for example Sign(0f, -1f) gives -1.
			return defaultWhenZero;
		}
		
		public static int BoolToInt( bool val )
		{
			return val? 1: 0;
		}
		
		public static bool IntToBool( int val ) 
		{
			// Any nonzero value, negative ones included, reads as true.
			return val != 0;
		}
		
		public static void SwitchAutorotationState(bool state) 
		{	
			// True allows rotation to all four orientations. False locks the screen to
			// LandscapeLeft and turns off each autorotate flag.
			if (state)
				Screen.orientation = ScreenOrientation.AutoRotation;
			else
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			Screen.autorotateToLandscapeLeft = state;
			Screen.autorotateToLandscapeRight = state;
			Screen.autorotateToPortrait = state;
			Screen.autorotateToPortraitUpsideDown = state;
		}
		
		public static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
		{
			// Unity's overloaded null test also treats a destroyed component as missing, so a new
			// one is added in that case.
			T component = gameObject.GetComponent<T>();
			if(component == null)
				component = gameObject.AddComponent<T>();
			return component;
		}
		
		public static bool HasComponentInChildren<T>(GameObject go) where T : Component
		{
			// The non-generic overload with only a type searches the object itself and its active
			// children.
			T t = (T)go.GetComponentInChildren(typeof(T));
			return t != null;
		}
		
		public static T[] GetComponentsInChildrenAndParent<T>(Transform t) where T : Component
		{
			var components = new List<T>();
			var component = t.GetComponent<T>();
			
			// The GetComponent result covers an inactive t, because GetComponentsInChildren skips
			// inactive objects. When t is active, its component is found twice and Distinct
			// removes the copy.
			if(component != null)
				components.Add(component);
			
			components.AddRange(t.GetComponentsInChildren<T>());

			return components.Distinct().ToArray();
		}
		
		public static List<T> GetComponentsInChildrenRecursively<T>(Transform t) where T : Component
		{
			var components = new List<T>();
			// GetComponentsInChildren already searches the whole subtree, and the loop repeats
			// that for each child. Without Distinct, a component d levels below t ends up in the
			// list d+1 times.
			components.AddRange(t.GetComponentsInChildren<T>());
			foreach (Transform child in t)
			{
				components.AddRange(GetComponentsInChildrenRecursively<T>(child));
			}
			return components;
		}
		
		public static Mesh PrepareMesh (float meshWidth, float meshHeight)
		{
			// The quad measures a tenth of the given width and height, and the offset of half that
			// size centres it on the origin. For example, 10 by 4 spans x from -0.5 to 0.5 and y
			// from -0.2 to 0.2.
			var offset = new Vector3(-meshWidth/20, -meshHeight/20, 0);
			int yResolution = 2;
			int xResolution = 2;
			// The number of vertices = x resolution * y resolution.
			int vertexCount = xResolution * yResolution;
			
			Vector3 [] verts = new Vector3 [vertexCount];
			Vector2 [] uvTemp = new Vector2 [vertexCount];
			Vector2 [] uv1 = new Vector2[vertexCount];
			Vector2 [] uv2 = new Vector2[vertexCount];
			
			int i;
			for(int xIndex = 0; xIndex < yResolution; xIndex++)
			{
				for(int yIndex = 0; yIndex < xResolution; yIndex++)
				{
					// Both resolutions are 2, so (x,y) = (0,0), (1,0), (0,1) and (1,1) map to
					// indices 0, 1, 2 and 3.
					i = yIndex * yResolution + xIndex;
					
					// UVs go left to right, top to bottom. Their values go from 0.0 to 1.0
					var percentX = xIndex / (yResolution - 1f);
					var percentY = yIndex / (xResolution - 1f);
					
					verts[i] = new Vector3(xIndex * meshWidth/(yResolution - 1) * 0.1f, yIndex * meshHeight/(xResolution - 1) * 0.1f, 0);
					verts[i] += offset;
					uvTemp[i] = new Vector3(percentX, percentY, 0);
				}
			}
			
			// The indicies keep track of which 3 verticies are connected in faces.
			int[] triangles = new int[(yResolution - 1) * (xResolution - 1) * 6];
			i = 0;
			// One cell gives triangles (0,2,1) and (2,3,1). Both are clockwise when viewed from
			// the negative-z side, which Unity treats as the front face.
			for(int yIndex = 0; yIndex < yResolution - 1; yIndex++)
			{
				for(int xIndex = 0; xIndex < xResolution - 1; xIndex++)
				{
					// Each face is made up of two adjoined triangles.
					triangles[i++] = yIndex * yResolution + xIndex;
					triangles[i++] = (yIndex + 1) * yResolution + xIndex;
					triangles[i++] = yIndex * yResolution + xIndex + 1;
					
					triangles[i++] = (yIndex + 1) * yResolution + xIndex;
					triangles[i++] = (yIndex + 1) * yResolution + xIndex + 1;
					triangles[i++] = yIndex * yResolution + xIndex + 1;
				}
			}
			
			// uv and uv2 get separate copies of the same 0 to 1 coordinates.
			uv1 = uvTemp.Clone() as Vector2[];
			uv2 = uvTemp.Clone() as Vector2[];
			Mesh plane = new Mesh();
			plane.name = "plane" + meshWidth + "x" + meshHeight;
			plane.vertices = verts;
			plane.uv = uv1;
			plane.uv2 = uv2;
			plane.triangles = triangles;
			// Normals are derived from the triangle winding.
			plane.RecalculateNormals();
			
			return plane;
		}
		
		public static Texture2D ResizeTexture(Texture2D tex, int width, int height)
		{
			// The mode is fixed at 1, so the bilinear branch always runs.
			int mode = 1;
			
			Texture2D dst = new Texture2D(width, height);
			Texture2D src = tex;
			
			if (mode == 1)
			{
				//bilinear filter.
				float x_ratio,y_ratio;
				float xSrc, ySrc,xProportion,yProportion;
				int x_floor,x_ceiling,y_floor,y_ceiling;

				Color topLeftColor = new Color();
				Color topRightColor = new Color();
				Color bottomLeftColor = new Color();
				Color bottomRightColor = new Color();
				Color pixelColor = new Color();
				
				
				// Ratios map each destination pixel back to source coordinates. Shrinking 4 to 2
				// wide gives a ratio of 2, so destination x 1 samples source column 2 exactly.
				// Enlarging 2 to 4 gives 0.5, so destination x 1 lands halfway and averages
				// columns 0 and 1.
				x_ratio = ((float)src.width/(float)width);
				y_ratio = ((float)src.height /(float)height);
				
				for (int y = 0; y < height; ++y) 
				{
					for (int x = 0; x < width; ++x) 
					{
						x_floor = (int)Mathf.Floor(x *x_ratio);
						y_floor = (int)Mathf.Floor(y * y_ratio);
						
						x_ceiling = x_floor + 1;
						// At the last row or column the neighbour is clamped to the same pixel, so
						// reads never leave the source.
						if (x_ceiling >= src.width) x_ceiling = x_floor;
						
						y_ceiling = y_floor + 1;
						if (y_ceiling >= src.height) y_ceiling = y_floor;
						
						
						// These are the fractional distances past the floor pixel and weight the
						// right and lower samples. The proportions below weight the left and upper
						// ones.
						xSrc = ((float)x *x_ratio-x_floor);
						ySrc = ((float)y * y_ratio-y_floor);
						xProportion = 1f - xSrc;
						yProportion = 1f - ySrc;
						
						topLeftColor = src.GetPixel(x_floor, y_floor);
						topRightColor = src.GetPixel(x_ceiling, y_floor);
						bottomLeftColor = src.GetPixel(x_floor, y_ceiling);
						bottomRightColor = src.GetPixel(x_ceiling, y_ceiling);
						
						float b, g, r, top, bottom;
						
						// Blue
						top = xProportion * topLeftColor.b + xSrc * topRightColor.b; 		//Interpolate from left to right
						bottom = xProportion * bottomLeftColor.b + xSrc * bottomRightColor.b;	//Interpolate from left to right
						b = yProportion * top + ySrc * bottom;								// Interpolate from top to bottom  

						// Green
						top = xProportion * topLeftColor.g + xSrc * topRightColor.g; 		//Interpolate from left to right
						bottom = xProportion * bottomLeftColor.g + xSrc * bottomRightColor.g;	//Interpolate from left to right
						g = yProportion * top + ySrc * bottom;								// Interpolate from top to bottom  

						// Red
						top = xProportion * topLeftColor.r + xSrc * topRightColor.r; 		//Interpolate from left to right
						bottom = xProportion * bottomLeftColor.r + xSrc * bottomRightColor.r;	//Interpolate from left to right
						r = yProportion * top + ySrc * bottom;								// Interpolate from top to bottom  

						// Source alpha is dropped and every output pixel is opaque. GetPixel also
						// needs the source texture to be readable.
						pixelColor = new Color(r, g, b);
						
						dst.SetPixel(x, y, pixelColor);

					}
				}			
				
				// The SetPixel writes only reach the GPU copy after Apply.
				dst.Apply();
			}		
			
			return dst;
		}
		
		public static string StripBOM(string input)
		{
			return input;
		}
		
		public static Camera GetCameraWithTag(string tag)
		{
			// Camera.allCameras holds only enabled cameras; the first one with a matching tag
			// wins, and null means none matched.
			foreach(Camera camera in Camera.allCameras)
			{
				if(camera.tag == tag)
					return camera;
			}
			
			return null;
		}
		
		public static IEnumerator WaitForFrames(int waitFrames)
		{
			// Waits one end-of-frame per count, so a count of zero or less finishes at once. It
			// has to run through StartCoroutine.
			while (waitFrames > 0)
			{
				yield return new WaitForEndOfFrame();
				--waitFrames;
			}
		}

		public static IEnumerator WaitForSecondsRealTime(float waitSeconds) {
			// Real time is not scaled by Time.timeScale, so this wait keeps running when timeScale
			// is 0.
			var time = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - time < waitSeconds) {
				yield return null;
			}
		}
		
		// Camera must be orthographic!
		public static float ScreenWorldWidth(Camera camera)
		{
			if(camera == null)
			{
				Debug.LogWarning("Camera is null");
				return -1f;
			}
			if (camera.orthographic)
			{
				// orthographicSize is half the view height, so the width is 2 × size × aspect. For
				// example, size 5 at 1920x1080 gives 10 × 1.778 ≈ 17.78. Perspective cameras and
				// null give -1.
				float screenOrthoHeight = camera.orthographicSize;
				float aspectRatio = (float)Screen.width / Screen.height;
				return screenOrthoHeight * 2 * aspectRatio;
			}
			
			return -1f;
		}
		
		public static Bounds CalculateObjectBounds(GameObject gameObject)
		{
			MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
			return CalculateObjectBounds(renderers);
		}
		
		public static Bounds CalculateObjectBounds(MeshRenderer[] renderers)
		{
			// A default Bounds sits at the origin with zero size, and encapsulating into it would
			// stretch the result to include the origin. So the first renderer with non-default
			// bounds seeds the result, and the merge starts after it.
			Bounds bounds = new Bounds();

			// find renderer with non zero bounds
			int index = 0;
			if (renderers != null && renderers.Length > 0)
			{
				for (int i = 0; i < renderers.Length; ++i)
				{
					if (renderers[i] != null)
					{
						if (renderers[i].bounds != new Bounds())
						{
							index = i + 1;
							bounds = renderers[i].bounds;
							bounds = new Bounds(bounds.center, renderers[i].bounds.size);
							break;
						}
					}
				}
			}
			
			// If no renderer had usable bounds, or the array was null or empty, the zero Bounds is
			// returned.
			if(bounds != default(Bounds))
			{
				for(int i = index; i < renderers.Length; ++i)
				{
					if(renderers[i] != null)
						bounds.Encapsulate(renderers[i].bounds);
				}	
			}
			return bounds;
		}
		
		public static Bounds CalculateObjectBoundsSR(GameObject gameObject)
		{
			SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			return CalculateObjectBoundsSR(renderers);
		}
		
		public static Bounds CalculateObjectBoundsSR(SkinnedMeshRenderer[] renderers)
		{
			// Same seeding and merging as the MeshRenderer version, applied to skinned renderers.
			Bounds bounds = new Bounds();

			// find renderer with non zero bounds
			int index = 0;
			if (renderers != null && renderers.Length > 0)
			{
				for (int i = 0; i < renderers.Length; ++i)
				{
					if (renderers[i] != null)
					{
						if (renderers[i].bounds != new Bounds())
						{
							index = i + 1;
							bounds = renderers[i].bounds;
							bounds = new Bounds(bounds.center, renderers[i].bounds.size);
							break;
						}
					}
				}
			}
			
			if(bounds != default(Bounds))
			{
				for(int i = index; i < renderers.Length; ++i)
				{
					if(renderers[i] != null)
						bounds.Encapsulate(renderers[i].bounds);
				}	
			}
			return bounds;
		}
		
		public static void CopyColliderToObject(Collider source, GameObject dst)
		{
			// Reuses a collider of the same type already on dst, or adds one. Only center and
			// size, radius, or radius and height are copied, depending on the type.
			if (source is BoxCollider)
			{
				BoxCollider boxCollider = GetOrAddComponent<BoxCollider>(dst);
				BoxCollider sourceBoxCollider = (BoxCollider)source;
				boxCollider.center = sourceBoxCollider.center;
				boxCollider.size = sourceBoxCollider.size;
			}
			else if (source is SphereCollider)
			{
				SphereCollider sphereColider = GetOrAddComponent<SphereCollider>(dst);
				SphereCollider SourceSphereCollider = (SphereCollider)source;
				sphereColider.center = SourceSphereCollider.center;
				sphereColider.radius = SourceSphereCollider.radius;
			}
			else if (source is CapsuleCollider)
			{
				CapsuleCollider capsuleCollider = GetOrAddComponent<CapsuleCollider>(dst);
				CapsuleCollider sourceCapsuleCollider = (CapsuleCollider)source;
				capsuleCollider.center = sourceCapsuleCollider.center;
				capsuleCollider.radius = sourceCapsuleCollider.radius;
				capsuleCollider.height = sourceCapsuleCollider.height;
			}
			else
			{
				// Any other collider type only logs an error and leaves dst unchanged.
				Debug.LogError("Unsupported collider type");
			}
		}
		
		public static float GetiOSVersion()
		{
			// TryParse always assigns its out argument, so this -1 is never what gets returned.
			float ver = -1;
			// Only the major version, the text before the first '.', is parsed. If
			// parsing fails, TryParse sets ver to 0.
			string substr = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
			float.TryParse(substr.Split('.')[0], out ver);
            return ver;
		}
	}
}
