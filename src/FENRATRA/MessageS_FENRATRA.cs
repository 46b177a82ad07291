/*
 * Keeps a static first-in-first-out queue of MessageData_FENRATRA items and feeds its head to one
 * shared UIEV_MessageS view. Callers Add items, then call Begin, Run or Run_inGame. Each returns
 * at once on an empty queue; otherwise it Inits the view with the Peek and Remove delegates, so
 * the view reads and dequeues items itself. Run passes false and Run_inGame passes true as the
 * first Init argument.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic; 
namespace FENRATRA
{
	public class MessageS_FENRATRA
	{
		private static Queue<MessageData_FENRATRA> m_Queue = new Queue<MessageData_FENRATRA>(); 
		private static UIEV_MessageS m_Msg = new UIEV_MessageS(); 
		/// <summary>
		/// Peek this instance.
		/// </summary>
		public static MessageData_FENRATRA Peek()
		{ 
			// Returns null instead of letting Queue.Peek throw on an empty queue; the start
			// methods use null as the signal to do nothing.
			if( m_Queue.Count == 0 ) 
			{ 
				return null; 
			} 
			return m_Queue.Peek(); 
		} 
		/// <summary>
		/// Add the specified p_val.
		/// </summary>
		public static void Add( 
				MessageData_FENRATRA p_val )  
		{ 
			m_Queue.Enqueue( p_val ); 
		} 
		/// <summary>
		/// Remove this instance.
		/// </summary>
		public static void Remove()  
		{ 
			if( m_Queue.Count == 0 ) 
			{ 
				return; 
			}  
			m_Queue.Dequeue(); 
		} 
		public static void Begin( bool p_game  ) 
		{ 
			if( Peek() == null ) 
			{ 
				return; 
			} 
			m_Msg.Init(  p_game, new UIEV_MessageS.D_First( Peek ), new UIEV_MessageS.D_Remove( Remove ) ) ; 
		} 
		/// <summary>
		/// Run this instance.
		/// </summary>
		public static void Run( UIEV_MessageS.D_End p_cb = null )   
		{  
			if( Peek() == null ) 
			{ 
				return; 
			} 
			m_Msg.E_End_Once = p_cb; 
			m_Msg.Init( false, new UIEV_MessageS.D_First( Peek ), new UIEV_MessageS.D_Remove( Remove ) ) ; 
		} 
		/// <summary>
		/// Runs the in game.
		/// </summary>
		public static void Run_inGame( UIEV_MessageS.D_End p_cb = null )   
		{  
			if( Peek() == null ) 
			{ 
				return; 
			} 
			m_Msg.E_End_Once = p_cb; 
			m_Msg.Init( true, new UIEV_MessageS.D_First( Peek ), new UIEV_MessageS.D_Remove( Remove ) ) ; 
		}
	}
}
