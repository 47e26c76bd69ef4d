// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): what the game's scripts call, written from those calls. Life cycle,
// coroutines and the frame loop are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>Copies a GameObject with its children; see Host.Clone.</summary>
		public static T Instantiate<T>( T original ) where T : Object
		{
			return (T)(Object)Host.Clone( (GameObject)(Object)original );
		}

		/// <summary>A GameObject goes at the end of the frame; an asset is gone at once.</summary>
		public static void Destroy( Object obj )
		{
			Host.Destroy( obj );
		}

		/// <summary>The stand-in holds one scene that is never unloaded, so every object already
		/// lives on.</summary>
		public static void DontDestroyOnLoad( Object target )
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private readonly Transform _transform;

		public GameObject( string name )
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add( _transform );
			Host.roots.Add( this );
		}

		public Transform transform { get { return _transform; } }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && ( _transform.parent == null || _transform.parent.gameObject.activeInHierarchy ); }
		}

		public void SetActive( bool value )
		{
			if( activeSelf == value )
			{
				return;
			}
			activeSelf = value;
			if( value )
			{
				Host.Wake( this );
			}
			else
			{
				Host.StopCoroutines( this );
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ), true );
		}

		internal Component AddComponent( Type type, bool wake )
		{
			Component component = (Component)Activator.CreateInstance( type, true );
			component.gameObject = this;
			components.Add( component );
			MonoBehaviour behaviour = component as MonoBehaviour;
			if( wake && behaviour != null && activeInHierarchy )
			{
				Host.Awake( behaviour );
			}
			return component;
		}

		/// <summary>The first component that is a T.</summary>
		public T GetComponent<T>() where T : Component
		{
			foreach( Component component in components )
			{
				if( component is T )
				{
					return (T)component;
				}
			}
			return null;
		}

		/// <summary>Finds an active object by name, or null.</summary>
		public static GameObject Find( string name )
		{
			foreach( GameObject go in Host.AllObjects() )
			{
				if( go.name == name && go.activeInHierarchy )
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs the routine at once to its first yield; the host resumes it later.</summary>
		public Coroutine StartCoroutine( IEnumerator routine )
		{
			Coroutine coroutine = new Coroutine( routine );
			if( !gameObject.activeInHierarchy )
			{
				Debug.Log( "Coroutine couldn't be started because " + name + " is inactive" );
				coroutine.done = true;
				return coroutine;
			}
			coroutines.Add( coroutine );
			Host.Resume( this, coroutine );
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach( Coroutine coroutine in coroutines )
			{
				coroutine.done = true;
			}
			coroutines.Clear();
		}
	}

	/// <summary>Position and scale only: the game never rotates anything.</summary>
	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting it keeps the local values.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				SetParent( value );
				Host.Wake( gameObject );
			}
		}

		internal void SetParent( Transform value )
		{
			if( _parent != null )
			{
				_parent.children.Remove( this );
			}
			else
			{
				Host.roots.Remove( gameObject );
			}
			_parent = value;
			if( value != null )
			{
				value.children.Add( this );
			}
			else
			{
				Host.roots.Add( gameObject );
			}
		}

		internal Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Scale( _parent.lossyScale, localScale, false ); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Scale( _parent.lossyScale, localPosition, false ); }
			set { localPosition = _parent == null ? value : Scale( value - _parent.position, _parent.lossyScale, true ); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild( int index )
		{
			return children[index];
		}

		private static Vector3 Scale( Vector3 a, Vector3 b, bool divide )
		{
			if( !divide )
			{
				return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z );
			}
			return new Vector3( b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z );
		}
	}
}
