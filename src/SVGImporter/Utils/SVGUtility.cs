/*
 * Small Unity helpers: filling an array with one value, a camera component that passes each
 * pre-render to one static callback, setters that report whether a stored value changed, and
 * checks for whether an action sits in a delegate's invocation list. UpdateCameras attaches
 * SVGCamera to cameras so that onPreRender fires for each of them.
 */
using System;
using UnityEngine;

namespace SVGImporter.Utils
{
	public class SVGArrayUtils
	{	
		/// <summary>
		/// Every slot holds the same value, so for a reference type all slots share one object.
		/// Length 0 gives an empty array, and a negative length throws.
		/// </summary>
		public static T[] CreatePreinitializedArray <T>(T value, int length) {
			
			T[] tempArray = new T[length];
			
			for(int i = 0; i < length; i++) {
				tempArray[i] = value;
			}
			
			return tempArray;
			
		}
	}

	[RequireComponent(typeof(Camera))]
	public class SVGCamera : MonoBehaviour {
		
		public static Action<Camera> onPreRender;		
		
		protected Camera _camera;
		
		/// <summary>
		/// Fetches the Camera on first access and caches it; RequireComponent keeps one on this
		/// object.
		/// </summary>
		public Camera camera {
			get {
				if(_camera == null) {
					_camera = this.GetComponent<Camera>();
				}
				return _camera;
			}
		}
		
		/// <summary>
		/// Unity calls this before the attached camera renders, and each subscriber receives that
		/// camera.
		/// </summary>
		void OnPreRender() {
			
			if(onPreRender != null) {
				onPreRender(camera);
			}
			
		}
		
		/// <summary>
		/// Adds SVGCamera to each enabled camera that lacks one; cameras created later need another
		/// call.
		/// </summary>
		public static void UpdateCameras () {

			Camera[] cameras = Camera.allCameras;
			
			for(int i = 0; i < cameras.Length; i++) {
				
				if(cameras[i] == null) {
					continue;
				}
				
				if(cameras[i].GetComponent<SVGCamera>() != null) {
					continue;
				}
				
				cameras[i].gameObject.AddComponent<SVGCamera>();
				
			}
						
		}
		
	}
	
	public static class SVGPropertyUtility {

		/// <summary>
		/// Uses exact float equality per channel, and returns true only when it overwrote the
		/// value, e.g. alpha 1 to 0.5.
		/// </summary>
		public static bool SetColor(ref Color currentValue, Color newValue) {
			
			if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a) {
				
				return false;
			}
			
			currentValue = newValue;
			return true;
			
		}
		
		public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct {
			
			if (currentValue.Equals(newValue)) {
				return false;
			}
			
			currentValue = newValue;
			return true;
		}
		
		public static bool SetClass<T>(ref T currentValue, T newValue) where T : class {
			
			// Two nulls count as unchanged; null to non-null, or the reverse, counts as a change.
			if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) {
				return false;
			}
			
			currentValue = newValue;
			return true;
		}
		
	}

	public static class SVGDeleagate {
		
		/// <summary>
		/// Matches each invocation-list entry by delegate equality, meaning the same target and
		/// method; the overloads below repeat this for one to four parameters.
		/// </summary>
		public static bool IsRegistered(Delegate source, Action compare) {
			
			if(source == null || compare == null) {
				return false;
			}
			
			Delegate[] del = source.GetInvocationList();
			
			if(del == null || del.Length == 0) {
				return false;
			}
			
			for(int i = 0; i < del.Length; i++) {
				if(del[i].Equals(compare)) {
					return true;
				}
			}
			
			return false;
			
		}
		
		public static bool IsRegistered<T>(Delegate source, Action<T> compare) {
			
			if(source == null || compare == null) {
				return false;
			}
			
			Delegate[] del = source.GetInvocationList();
			
			if(del == null || del.Length == 0) {
				return false;
			}
			
			for(int i = 0; i < del.Length; i++) {
				if(del[i].Equals(compare)) {
					return true;
				}
			}
			
			return false;
			
		}
		
		public static bool IsRegistered<T1, T2>(Delegate source, Action<T1, T2> compare) {
			
			if(source == null || compare == null) {
				return false;
			}
			
			Delegate[] del = source.GetInvocationList();
			
			if(del == null || del.Length == 0) {
				return false;
			}
			
			for(int i = 0; i < del.Length; i++) {
				if(del[i].Equals(compare)) {
					return true;
				}
			}
			
			return false;
			
		}
		
		public static bool IsRegistered<T1, T2, T3>(Delegate source, Action<T1, T2, T3> compare) {
			
			if(source == null || compare == null) {
				return false;
			}
			
			Delegate[] del = source.GetInvocationList();
			
			if(del == null || del.Length == 0) {
				return false;
			}
			
			for(int i = 0; i < del.Length; i++) {
				if(del[i].Equals(compare)) {
					return true;
				}
			}
			
			return false;
			
		}
		
		public static bool IsRegistered<T1, T2, T3, T4>(Delegate source, Action<T1, T2, T3, T4> compare) {
			
			if(source == null || compare == null) {
				return false;
			}
			
			Delegate[] del = source.GetInvocationList();
			
			if(del == null || del.Length == 0) {
				return false;
			}
			
			for(int i = 0; i < del.Length; i++) {
				if(del[i].Equals(compare)) {
					return true;
				}
			}
			
			return false;
			
		}

	}


}
