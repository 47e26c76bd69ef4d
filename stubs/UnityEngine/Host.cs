// Stand-in for the Unity engine's player loop: the scene, the life cycle calls (Awake, Start,
// FixedUpdate, Update, by name on the most derived declaration), coroutines, Instantiate, Destroy
// and touch. The console player and the tests drive it: Start, then Wait or Frame, and Touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator routine;
		internal object waitFor;
		internal int frame;
		internal long stamp;
		internal double resumeAt;
		internal bool done;

		internal Coroutine( IEnumerator routine )
		{
			this.routine = routine;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Host.time; } }

		/// <summary>Each frame is one fixed step long.</summary>
		public static float deltaTime { get { return Host.Step; } }
	}

	public static class Host
	{
		public const float Step = 0.02f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static double time;
		private static int frame;
		private static long stamp;
		private static readonly List<GameObject> doomed = new List<GameObject>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The scene's top objects, in order.</summary>
		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		/// <summary>Calls every [RuntimeInitializeOnLoadMethod] method, as the engine does on start.</summary>
		public static void Start()
		{
			foreach( Type type in typeof( Host ).Assembly.GetTypes() )
			{
				foreach( MethodInfo method in type.GetMethods( BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic ) )
				{
					if( method.IsDefined( typeof( RuntimeInitializeOnLoadMethodAttribute ), false ) )
					{
						method.Invoke( null, BindingFlags.DoNotWrapExceptions, null, null, null );
					}
				}
			}
		}

		/// <summary>Empties the scene, sets the clock to 0, forgets what was played and makes
		/// PlayerPrefs read its file again: a fresh start of the program.</summary>
		public static void Reset()
		{
			roots.Clear();
			doomed.Clear();
			time = 0;
			frame = 0;
			AudioSource.Played.Clear();
			PlayerPrefs.Forget();
		}

		/// <summary>Lets the given game time pass, frame by frame.</summary>
		public static void Wait( float seconds )
		{
			for( int i = (int)Math.Round( seconds / Step ); i > 0; i-- )
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frame++;
			time += Step;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach( MonoBehaviour b in behaviours )
			{
				if( b.isActiveAndEnabled && b.awoken && !b.started && !b.destroyed )
				{
					b.started = true;
					Call( b, "Start" );
				}
			}
			foreach( string message in new[] { "FixedUpdate", "Update" } )
			{
				foreach( MonoBehaviour b in behaviours )
				{
					if( b.isActiveAndEnabled && b.started && !b.destroyed )
					{
						Call( b, message );
					}
				}
			}
			RunCoroutines( false );
			Flush();
			RunCoroutines( true );
			Flush();
		}

		/// <summary>A touch as the UI kit's is: the object gets OnClick, only while it is active
		/// and has a collider.</summary>
		public static bool Touch( GameObject go )
		{
			if( !go.activeInHierarchy || go.GetComponent<BoxCollider>() == null )
			{
				return false;
			}
			foreach( Component component in go.components.ToArray() )
			{
				MonoBehaviour b = component as MonoBehaviour;
				if( b != null && b.isActiveAndEnabled )
				{
					Call( b, "OnClick" );
				}
			}
			return true;
		}

		/// <summary>Calls a method without parameters by name, as the engine's messages do: the
		/// most derived declaration, private or not. Returns false when there is none.</summary>
		internal static bool Call( object target, string name )
		{
			MethodInfo method;
			Type type = target.GetType();
			if( !methods.TryGetValue( ( type, name ), out method ) )
			{
				for( Type t = type; t != null && method == null; t = t.BaseType )
				{
					method = t.GetMethod( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null );
				}
				methods[( type, name )] = method;
			}
			if( method == null )
			{
				return false;
			}
			method.Invoke( target, BindingFlags.DoNotWrapExceptions, null, null, null );
			return true;
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach( GameObject root in roots )
			{
				Collect( root.transform, all );
			}
			return all;
		}

		private static void Collect( Transform t, List<GameObject> all )
		{
			all.Add( t.gameObject );
			foreach( Transform child in t.children )
			{
				Collect( child, all );
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( GameObject go in AllObjects() )
			{
				foreach( Component component in go.components )
				{
					if( component is MonoBehaviour )
					{
						list.Add( (MonoBehaviour)component );
					}
				}
			}
			return list;
		}

		internal static void Awake( MonoBehaviour b )
		{
			b.awoken = true;
			Call( b, "Awake" );
		}

		/// <summary>Awake for every component that is now active in the hierarchy for the first time.</summary>
		internal static void Wake( GameObject go )
		{
			if( !go.activeInHierarchy )
			{
				return;
			}
			foreach( Component component in go.components.ToArray() )
			{
				MonoBehaviour b = component as MonoBehaviour;
				if( b != null && !b.awoken )
				{
					Awake( b );
				}
			}
			foreach( Transform child in go.transform.children.ToArray() )
			{
				Wake( child.gameObject );
			}
		}

		internal static void StopCoroutines( GameObject go )
		{
			foreach( Component component in go.components )
			{
				if( component is MonoBehaviour )
				{
					( (MonoBehaviour)component ).StopAllCoroutines();
				}
			}
			foreach( Transform child in go.transform.children )
			{
				StopCoroutines( child.gameObject );
			}
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
		internal static void Resume( MonoBehaviour owner, Coroutine c )
		{
			if( !c.routine.MoveNext() )
			{
				c.done = true;
				owner.coroutines.Remove( c );
				return;
			}
			c.waitFor = c.routine.Current;
			c.frame = frame;
			c.stamp = ++stamp;
			WaitForSeconds wait = c.waitFor as WaitForSeconds;
			if( wait != null )
			{
				c.resumeAt = time + wait.seconds - 1e-6;
			}
		}

		private static void RunCoroutines( bool endOfFrame )
		{
			long begun = stamp;
			foreach( MonoBehaviour b in Behaviours() )
			{
				foreach( Coroutine c in b.coroutines.ToArray() )
				{
					if( c.done || !b.gameObject.activeInHierarchy )
					{
						continue;
					}
					bool ready;
					if( c.waitFor is WaitForEndOfFrame )
					{
						ready = endOfFrame && c.stamp <= begun;
					}
					else if( endOfFrame || c.frame >= frame )
					{
						ready = false;
					}
					else if( c.waitFor is WaitForSeconds )
					{
						ready = time >= c.resumeAt;
					}
					else if( c.waitFor is Coroutine )
					{
						ready = ( (Coroutine)c.waitFor ).done;
					}
					else
					{
						ready = true;
					}
					if( ready )
					{
						Resume( b, c );
					}
				}
			}
		}

		internal static void Destroy( Object obj )
		{
			GameObject go = obj as GameObject;
			if( go == null )
			{
				obj.destroyed = true;
			}
			else if( !doomed.Contains( go ) )
			{
				doomed.Add( go );
			}
		}

		/// <summary>The end of the frame for destroyed objects: they stop and leave the scene.</summary>
		private static void Flush()
		{
			foreach( GameObject go in doomed.ToArray() )
			{
				StopCoroutines( go );
				List<GameObject> parts = new List<GameObject>();
				Collect( go.transform, parts );
				foreach( GameObject part in parts )
				{
					part.destroyed = true;
					foreach( Component component in part.components )
					{
						component.destroyed = true;
					}
				}
				if( go.transform.parent != null )
				{
					go.transform.parent.children.Remove( go.transform );
				}
				roots.Remove( go );
			}
			doomed.Clear();
		}

		/// <summary>Copies a GameObject and its children into the scene: each component is a new
		/// instance with its public and [SerializeField] fields copied; a field pointing inside the
		/// copied hierarchy points at the copy, a list field gets a copy of the list. Awake runs
		/// when all fields are set.</summary>
		internal static GameObject Clone( GameObject original )
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = Copy( original, null, copies );
			foreach( KeyValuePair<Object, Object> pair in copies )
			{
				if( pair.Key is Component && !( pair.Key is Transform ) )
				{
					CopyFields( pair.Key, pair.Value, copies );
				}
			}
			Wake( clone );
			return clone;
		}

		private static GameObject Copy( GameObject original, Transform parent, Dictionary<Object, Object> copies )
		{
			GameObject go = new GameObject( original.name );
			go.activeSelf = original.activeSelf;
			if( parent != null )
			{
				go.transform.SetParent( parent );
			}
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			copies[original] = go;
			copies[original.transform] = go.transform;
			foreach( Component component in original.components )
			{
				if( !( component is Transform ) )
				{
					copies[component] = go.AddComponent( component.GetType(), false );
				}
			}
			foreach( Transform child in original.transform.children )
			{
				Copy( child.gameObject, go.transform, copies );
			}
			return go;
		}

		private static void CopyFields( object from, object to, Dictionary<Object, Object> copies )
		{
			for( Type type = from.GetType(); type != typeof( MonoBehaviour ) && type != typeof( Component ); type = type.BaseType )
			{
				foreach( FieldInfo field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					bool serialized = field.IsPublic || field.IsDefined( typeof( SerializeField ), false );
					if( !serialized || field.IsInitOnly || typeof( Delegate ).IsAssignableFrom( field.FieldType ) )
					{
						continue;
					}
					object value = field.GetValue( from );
					IList list = value as IList;
					if( list != null && !field.FieldType.IsArray )
					{
						IList copy = (IList)Activator.CreateInstance( field.FieldType );
						foreach( object item in list )
						{
							copy.Add( Remap( item, copies ) );
						}
						value = copy;
					}
					field.SetValue( to, Remap( value, copies ) );
				}
			}
		}

		private static object Remap( object value, Dictionary<Object, Object> copies )
		{
			Object obj = value as Object;
			Object copy;
			return obj != null && copies.TryGetValue( obj, out copy ) ? copy : value;
		}
	}
}
