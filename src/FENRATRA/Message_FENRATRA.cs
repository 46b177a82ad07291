using UnityEngine; using System.Collections; using System.Collections.Generic; 
namespace FENRATRA
{
	public class Message_FENRATRA
	{
		private static Queue<MessageData_FENRATRA> m_Queue = new Queue<MessageData_FENRATRA>(); 
		private static UIEV_Message m_Msg = new UIEV_Message(); 
		/// <summary>
		/// Peek this instance.
		/// </summary>
		public static MessageData_FENRATRA Peek()
		{ 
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
			// Dequeueing an empty Queue throws, so an empty queue makes this a no-op.
			if( m_Queue.Count == 0 ) 
			{ 
				return; 
			}  
			m_Queue.Dequeue(); 
		} 
		/// <summary>
		/// Begin this instance.
		/// </summary>
		public static void Begin( )  
		{ 
			if( Peek() == null ) 
			{ 
				return; 
			} 
			m_Msg.Init( false, new UIEV_Message.D_First( Peek ), new UIEV_Message.D_Remove( Remove ) ) ; 
		} 
		/// <summary>
		/// Run the specified p_cb and p_game.
		/// </summary>
		public static void Run( UIEV_Message.D_End p_cb, bool p_game = false )  
		{ 
			if( Peek() == null ) 
			{ 
				return; 
			} 
			// Only the head message's Ary_Bonus is checked, and null slots are skipped; a message
			// with two gold bonuses plays "getglod" twice.
			for( int a=0; a<Peek().Ary_Bonus.Length; ++a ) 
			{ 
				if( Peek().Ary_Bonus[a] == null ) 
				{ 
					continue; 
				} 
				if( Peek().Ary_Bonus[a].Type == MessageBonusType_FENRATRA.Gold ) 
				{ 
					SoundMgr_FENRATRA.playSE( "getglod" ,false);
				} 
				if( Peek().Ary_Bonus[a].Type == MessageBonusType_FENRATRA.Diamond )  
				{  
					SoundMgr_FENRATRA.playSE( "getdiamond"  ,false); 
				} 
			} 
			m_Msg.E_End_Once = p_cb; 
			m_Msg.Init( p_game, new UIEV_Message.D_First( Peek ), new UIEV_Message.D_Remove( Remove ) ) ; 
		} 
	}
}
