/*
 * Builds and walks a closed driving route. Control points, loaded from a resource XML file or set
 * directly, go into Data_Spline, which caches cumulative distances and returns Catmull-Rom or
 * linear positions by distance. Sampling() steps along that spline at a fixed spacing to fill
 * Data_Sampled's vertex ring, then Init derives segment lengths, angles and road edges from that
 * ring. A MoveParam then carries one mover's node, ratio and lap count between calls to forwarNode
 * and getPosition_byDistance. Load_Ref fills the static Route_FENRATRA.Default route and its
 * config through callbacks that each handle one level of the XML tree.
 */
using System.Collections.Generic;
using System.Text;
using QUALARA;
using UnityEngine;
using System.Globalization;

namespace FENRATRA
{
	public class RouteData_FENRATRA
	{
		#region param
		/// <summary>
		/// Cursor and output state for one mover on the route; the same instance is meant to be
		/// passed back on every step, because Node, NextNode, Ratio and Round carry over from one
		/// call to the next.
		/// </summary>
		public class MoveParam
		{
			public Vector3		From;
			/// <summary>
			/// Signed distance to advance on the next forwarNode call; forwarNode leaves only the
			/// remainder inside the final segment here.
			/// </summary>
			public float		Distance;
			public float		LastDistance;
			public RouteData_FENRATRA Route;
			public Curve_FENRATRA.CurveData_FENRATRA	Curve;
			public bool		isUser;

			/// <summary>
			/// Node and NextNode bound the current segment; Ratio is the fraction (0 to 1) of that
			/// segment already covered.
			/// </summary>
			public int			Node;
			public int			NextNode;
			public	int			LastNode;
			public Vector3 		NodePosition;
			public Vector3 		NextNodePosition;
			public float		Ratio;
			public float		Angle;
			public float		Angle_Node;
			public	float		Angle_Adjust;
			public float		Distance_All;
			public int			EnterCurve;
			public int			PeakCurve;
			public int			ExitCurve;
			public Vector3 		Direction;
			public Vector3 		Position;
			public Vector3		Offset;

			public int			RouteNumber;
			/// <summary>
			/// Incremented each time the cursor moves off node 0, so it counts laps of the ring.
			/// </summary>
			public int			Round;
		}
		#endregion

		#region cfg
		public class Cfg_Debug_Line
		{
			private int	m_Spline	= 1;
			private int	m_Center	= 1;
			private int	m_Left		= 1;
			private int	m_Right		= 1;

			public int Spline
			{
				get{ return m_Spline;}
				set{ m_Spline = value;}
			}

			public int Center
			{
				get{ return m_Center;}
				set{ m_Center = value;}
			}

			public int Left
			{
				get{ return m_Left;}
				set{ m_Left = value;}
			}

			public int Right
			{
				get{ return m_Right;}
				set{ m_Right = value;}
			}
		}

		public class Cfg_Debug
		{
			private int		m_Collide		= 1;
			private int		m_Impact		= 1;
			private int		m_Skid			= 1;
			private int		m_Rule			= 1;
			private Cfg_Debug_Line	m_Line		= new Cfg_Debug_Line();

			public int Collide
			{
				get{ return m_Collide;}
				set{ m_Collide = value;}
			}

			public int Impact
			{
				get{ return m_Impact;}
				set{ m_Impact = value;}
			}

			public int Rule
			{
				get{ return m_Rule;}
				set{ m_Rule = value;}
			}

			public int Skid
			{
				get{ return m_Skid;}
				set{ m_Skid = value;}
			}

			public Cfg_Debug_Line Line
			{
				get{ return m_Line;}
			}
		}

		public class RouteCfg
		{
			private float	m_Sensitive		= 0.03f;
			private float	m_RoadWidth		= 18;
			private float	m_DeadZone		= 0.2f;
			private float	m_Sampler_Distance	= 0.2f;
			/// <summary>
			/// Averaging span in route units; Sampling divides it by Sampler_Distance to get a node
			/// count, so the defaults give 10 / 0.2 = 50 nodes.
			/// </summary>
			private int		m_Sampler_Segment	= 10;
			private Cfg_Debug	m_Debug	= new Cfg_Debug();

			public	float	DeadZone
			{
				get{ return m_DeadZone;}
				set{ m_DeadZone = value;}
			}

			public	float	Sensitive
			{
				get{ return m_Sensitive;}
				set{ m_Sensitive = value;}
			}

			public	float	RoadWidth
			{
				get{ return m_RoadWidth;}
				set{ m_RoadWidth = value;}
			}

			public	float	Sampler_Distance
			{
				get{ return m_Sampler_Distance;}
				set{ m_Sampler_Distance = value;}
			}

			public	int		Sampler_Segment
			{
				get{ return m_Sampler_Segment;}
				set{ m_Sampler_Segment = value;}
			}

			public	Cfg_Debug	Debug
			{
				get{ return m_Debug;}
			}
		}

		#endregion

		#region data
		/// <summary>
		/// Evenly spaced ring of route vertices with per-node lengths and angles; Init must run
		/// after Ary_Vertex is assigned and before any of the lookup or walk methods are used.
		/// </summary>
		public	class 	Data_Sampled
		{
			public float				RingLength;
			public	Curve_FENRATRA			Curve;
			public Vector3[]	Ary_Vertex;
			public Vector3[]	Ary_Vertex_Left;
			public Vector3[]	Ary_Vertex_Right;

			/// <summary>
			/// DistAry_Last[i] is the length of the segment that ends at node i (from i-1, and for
			/// node 0 from the last node), so the segment Node to NextNode has length
			/// DistAry_Last[NextNode].
			/// </summary>
			public float[]		DistAry_Last;
			/// <summary>
			/// Cumulative length from node 0 to node i; entry 0 holds the whole ring length because
			/// it adds the closing segment.
			/// </summary>
			public float[]		DistAry_Begin;
			public float[]		AngleAry_Abs;
			public	float[]		AngleAry_Rel;
			public	float[]		AngleAry_Ave;

			#region node
			/// <summary>
			/// Steps backwards with wrap-around, so node 0 returns the last index; the ring size
			/// comes from DistAry_Last, which must already be allocated.
			/// </summary>
			public int	getPrevNode( int p_idx)
			{
				if( 0 == p_idx)
				{
					return DistAry_Last.Length - 1;
				}
				return ( p_idx - 1);
			}

			public int	getNextNode( int p_idx)
			{
				if( p_idx >= ( DistAry_Last.Length - 1))
				{
					return 0;
				}
				return ( p_idx + 1);
			}

			/// <summary>
			/// Out-of-range indices give Vector3.zero rather than throwing, so a bad index places
			/// the result at the origin.
			/// </summary>
			public Vector3	getPosition( int p_idx)
			{
				if( ( p_idx < 0) || ( p_idx >= Ary_Vertex.Length))
				{
					return Vector3.zero;
				}

				return Ary_Vertex[p_idx];;
			}

			/// <summary>
			/// Returns -1 as an out-of-range marker, since real segment lengths are never negative.
			/// </summary>
			public float	getDistance( int p_idx)
			{
				if( ( p_idx < 0) || ( p_idx >= DistAry_Last.Length))
				{
					return -1;
				}

				return DistAry_Last[p_idx];;
			}

			public float	getDistance_All( int p_idx)
			{
				if( ( p_idx < 0) || ( p_idx >= DistAry_Begin.Length))
				{
					return -1;
				}

				return DistAry_Begin[p_idx];;
			}
			#endregion

			/// <summary>
			/// Advances the cursor by p_mp.Distance. A negative distance first walks back node by
			/// node, adding segment lengths until it is non-negative. A partly covered segment is
			/// finished next. Whole segments are then consumed, and the leftover becomes Ratio.
			/// Example: Ratio 0.5, segment length 4, Distance 3 gives 0.5 + 0.75 &gt; 1, so 2 units
			/// close the segment and the cursor advances. If the next segment is also 4, the
			/// leftover 1 is less than 4, so Ratio becomes 0.25.
			/// </summary>
			public void forwarNode( MoveParam p_mp)
			{
				float dist_Node = 0;
				float ratio_forword;
				int	lastIdx = DistAry_Last.Length - 1;
				int cseIdx = lastIdx - 10;

				p_mp.LastNode		= p_mp.Node;
				p_mp.LastDistance	= p_mp.Distance;

				if( p_mp.isUser)
				{
					if( ( p_mp.Node >= cseIdx) && ( p_mp.Node <= lastIdx))
					{
						dist_Node = 0;
					}
				}

				while( p_mp.Distance <= 0)
				{
					p_mp.NextNode	= p_mp.Node;
					p_mp.Node	= getPrevNode( p_mp.Node);

					dist_Node = DistAry_Last[p_mp.Node];
					p_mp.Distance += dist_Node;
				}

				// After the backward walk, NextNode may equal Node (e.g. on a fresh MoveParam
				// where both are 0), which would make a zero-length span, so it is moved one node
				// ahead.
				if( p_mp.NextNode == p_mp.Node)
				{
					p_mp.NextNode =	getNextNode( p_mp.Node);
				}

				if( 0 != p_mp.Ratio)
				{
					// Zero-length segments are skipped, up to one full ring, so the division below
					// never divides by zero; if every segment is empty the method returns with
					// Ratio unchanged.
					for( int i = 0; i < DistAry_Last.Length; i++)
					{
						dist_Node =  DistAry_Last[p_mp.NextNode];
						if( 0 == dist_Node)
						{
							if( 0 == p_mp.Node)
							{
								p_mp.Round += 1;
								if( p_mp.isUser)
								{
									p_mp.Round = p_mp.Round;
								}
							}
							p_mp.Node = p_mp.NextNode;
							p_mp.NextNode = getNextNode( p_mp.NextNode);
							continue;
						}
						break;
					}

					if( 0 == dist_Node)
					{
						return;
					}

					ratio_forword = p_mp.Distance / dist_Node;
					if( p_mp.Ratio + ratio_forword > 1.0f)
					{
						// Subtracts only the part of the segment not yet covered, e.g. (1 - 0.5) *
						// 4 = 2 units, before the cursor advances a node.
						p_mp.Distance -= ( 1.0f - p_mp.Ratio) * dist_Node;

						if( 0 == p_mp.Node)
						{
							p_mp.Round += 1;
							if( p_mp.isUser)
							{
								p_mp.Round = p_mp.Round;
							}
						}
						p_mp.Node = p_mp.NextNode;
						p_mp.NextNode = getNextNode( p_mp.NextNode);

						// Reloads the length for the new segment so the whole-segment loop and the
						// final Ratio use the right divisor.
						dist_Node =  DistAry_Last[p_mp.NextNode];
					}
					else
					{
						p_mp.Ratio += ratio_forword;
						return;
					}
				}

				while( p_mp.Distance > 0)
				{
					dist_Node =  DistAry_Last[p_mp.NextNode];
					if( p_mp.Distance >= dist_Node)
					{
						p_mp.Distance -= dist_Node;
					}
					else
					{
						break;
					}

					if( 0 == p_mp.Node)
					{
						p_mp.Round += 1;
						if( p_mp.isUser)
						{
							p_mp.Round = p_mp.Round;
						}
					}
					p_mp.Node = p_mp.NextNode;
					p_mp.NextNode = getNextNode( p_mp.Node);
				}

				// The remainder is always smaller than dist_Node here, so Ratio ends in [0, 1).
				p_mp.Ratio = p_mp.Distance / dist_Node;
			}

			public Vector3 getPosition_byDistance( float p_val, out float p_angle)
			{
				MoveParam	_mp = new MoveParam();
				_mp.Distance = p_val;

				getPosition_byDistance( _mp);

				p_angle = _mp.Angle;
				return _mp.Position;
			}

			public Vector3 getPosition_byDistance( float p_vert, float p_hori, float p_w)
			{
				MoveParam	_mp = new MoveParam();
				_mp.Distance = p_vert;

				getPosition_byDistance( _mp, p_hori, p_w);

				return ( _mp.Position + _mp.Offset);
			}

			public void getPosition_byDistance( MoveParam p_mp, float p_hori, float p_w)
			{
				getPosition_byDistance( p_mp);

				// The offset length is p_w times the magnitude of p_hori, and the sign of p_hori
				// picks the side; -90 matches the rotation Init uses for Ary_Vertex_Left.
				Vector3	shift = p_mp.Direction.normalized * p_w * Mathf.Abs( p_hori);
				if( 0 == p_hori)
				{
					p_mp.Offset = Vector3.zero;
				}
				else if( p_hori < 0)
				{
					p_mp.Offset = Vector_QUALARA.Rotate_Y( shift, -90);
				}
				else if( p_hori > 0)
				{
					p_mp.Offset = Vector_QUALARA.Rotate_Y( shift, 90);
				}
			}

			public void getPosition_byDistance( MoveParam p_mp)
			{
				// Distance_All accumulates before forwarNode consumes Distance, so it keeps the
				// total requested travel.
				p_mp.Distance_All += p_mp.Distance;
				forwarNode( p_mp);

				if( null == Ary_Vertex)
				{
					return;
				}
				if( p_mp.Node >= Ary_Vertex.Length)
				{
					return;
				}

				p_mp.NodePosition =  Ary_Vertex[p_mp.Node];
				// Position is a straight lerp between the two segment nodes by Ratio, not a curve.
				Vector3 span = Ary_Vertex[p_mp.NextNode] - Ary_Vertex[p_mp.Node];
				span = span * p_mp.Ratio;

				p_mp.Position = p_mp.NodePosition + span;
				p_mp.NextNodePosition = getPosition( p_mp.NextNode);

				int	skip = P_skipNode( p_mp.NextNode, 1);
				// Direction looks ahead to the node after NextNode, measured from the interpolated
				// position, so it turns before the corner is reached.
				p_mp.Direction = getPosition( skip) - p_mp.Position;

				p_mp.Angle_Node = AngleAry_Abs[p_mp.Node];
				// The heading is the node's absolute angle plus the share of the turn to the next
				// node covered so far, normalized by Angle_PI.
				p_mp.Angle_Adjust = ( AngleAry_Rel[p_mp.NextNode] - AngleAry_Rel[p_mp.Node]) * p_mp.Ratio;
				p_mp.Angle = Vector_QUALARA.Angle_PI( p_mp.Angle_Node + p_mp.Angle_Adjust);
			}

			public	int	P_skipNode( int p_begin, int v_cnt)
			{
				int	r = p_begin;
				for( int i = 0; i < v_cnt; i++)
				{
					r = getNextNode( r);
				}
				return r;
			}

			public	void	Init( int p_cnt, float p_w)
			{
				RingLength = 0;

				// DistAry_Last must be allocated before the edge loop because P_skipNode and
				// getNextNode take the ring size from its length.
				DistAry_Last = new float[Ary_Vertex.Length];
				DistAry_Begin = new float[Ary_Vertex.Length];
				AngleAry_Abs = new float[Ary_Vertex.Length];
				AngleAry_Rel = new float[Ary_Vertex.Length];
				AngleAry_Ave = new float[Ary_Vertex.Length];

				Ary_Vertex_Left = new Vector3[Ary_Vertex.Length];
				Ary_Vertex_Right = new Vector3[Ary_Vertex.Length];

				//vertex lefe & right
				for( int i = 0; i < Ary_Vertex.Length; i++)
				{
					// getNextNode(i + 1) resolves to i + 2, or wraps to 0 when i + 1 is the last
					// index or beyond. With 5 vertices, i = 0 faces node 2 and i = 3 or 4 faces
					// node 0.
					int	next = P_skipNode( i + 1, 1);

					Vector3
					span = Ary_Vertex [next] - Ary_Vertex[i];
					// Each edge sits half the road width to one side of the centre line, so the
					// full width lies between the left and right vertices.
					Vector3 shift = span.normalized * p_w * 0.5f;

					Ary_Vertex_Left [i] = Ary_Vertex[i] + Vector_QUALARA.Rotate_Y( shift, -90);
					Ary_Vertex_Right [i] = Ary_Vertex[i]+Vector_QUALARA.Rotate_Y(shift,90);
				}

				//angle
				for( int i = 1; i < Ary_Vertex.Length; i++)
				{
					Vector3	span = Ary_Vertex[i] - Ary_Vertex[i-1];

					// Index 0 is skipped here; its closing segment from the last vertex is filled
					// in after the loop.
					DistAry_Last[i] = span.magnitude;
					DistAry_Begin[i] = DistAry_Begin[i - 1] + DistAry_Last[i];
					RingLength += DistAry_Last[i];

					AngleAry_Abs[i] = Vector_QUALARA.Angle_Z_PI( span);
				}

				int	lastIndex = Ary_Vertex.Length - 1;
				if( lastIndex < 0 || lastIndex >= Ary_Vertex.Length)
				{
					return;
				}
				Vector3
				span_begin = Ary_Vertex[0] - Ary_Vertex[lastIndex];
				DistAry_Last[0] = ( Ary_Vertex[Ary_Vertex.Length - 1] - Ary_Vertex[0]).magnitude;
				// Adding the closing segment to the running total makes DistAry_Begin[0] the full
				// ring length.
				DistAry_Begin[0] = DistAry_Begin[Ary_Vertex.Length - 1] + DistAry_Last[0];
				RingLength += DistAry_Last[0];
				AngleAry_Abs[0] = Vector_QUALARA.Angle_Z_PI( span_begin);

				AngleAry_Rel[0] = AngleAry_Abs[1] - AngleAry_Abs[0];
				AngleAry_Rel[lastIndex] = AngleAry_Abs[0] - AngleAry_Abs[lastIndex];
				for( int i = 0; i < Ary_Vertex.Length; i++)
				{
					int	next = i + 1;
					if( Ary_Vertex.Length == next)
					{
						next = 0;
					}
					// Relative angle is the change in absolute heading from node i to the next
					// node, wrapping the last node to node 0.
					AngleAry_Rel[i] = AngleAry_Abs[next] - AngleAry_Abs[i];
				}
				for( int i = 0; i < Ary_Vertex.Length; i++)
				{
					// Truncates to two decimals toward zero through the int cast: 0.1234 becomes
					// 0.12 and -0.1234 becomes -0.12.
					AngleAry_Ave[i] = (int)( P_getAve( i, p_cnt) * 100) * 0.01f;
				}
			}

			/// <summary>
			/// Adds the heading changes over p_cnt consecutive segments from p_begin, with indices
			/// wrapped by modulo, then normalizes the total with Angle_PI; the sum is not divided
			/// by p_cnt. A p_cnt of 0 gives 0.
			/// </summary>
			private	float		P_getAve( int p_begin, int p_cnt)
			{
				int a;
				int b;
				float r = 0;
				if( 0 == p_cnt)
				{
					return r;
				}

				for( int i = 0; i < p_cnt; i++)
				{
					a =  i + p_begin;
					if( a >= Ary_Vertex.Length)
					{
						a %= Ary_Vertex.Length;
					}
					b = a + 1;
					if( b >= Ary_Vertex.Length)
					{
						b %= Ary_Vertex.Length;
					}

					r += AngleAry_Abs[b]- AngleAry_Abs[a];
				}
				r = Vector_QUALARA.Angle_PI( r);
				return r;
			}
		}

		/// <summary>
		/// Control-point spline. Positions are looked up by distance along the closed loop, with
		/// cached points and distances built each time points are set.
		/// </summary>
		public class Data_Spline
		{
			public Curve_FENRATRA	Curve;
			public Vector3[]	Ary_Vertex;
			public Vector3[]	Ary_Point;
			public float[] 		Ary_Distance;

			
			/// <summary>
			/// Scratch indices and points overwritten on every GetRoutePosition call, so one
			/// instance cannot serve overlapping calls.
			/// </summary>
			private int p0n;
			private int p1n;
			private int p2n;
			private int p3n;
			private float m_I;
			private Vector3 P0;
			private Vector3 P1;
			private Vector3 P2;
			private Vector3 P3;

			public bool smoothRoute = true;
			public float Length{get;private set;}
			public string Name{ get;set; }

			public Vector3 getPosition_byDistance( float p_val)
			{
				MoveParam _mp = new MoveParam();
				return GetRoutePosition( _mp, p_val);
			}

			/// <summary>
			/// Replaces the control points and rebuilds the caches; GetRoutePosition returns
			/// Vector3.zero until one of these overloads has run.
			/// </summary>
			public void setPoints( List<Vector3> p_list)
			{
				Ary_Vertex = p_list.ToArray();
				P_CachePositionsAndDistances();
			}

			public void setPoints( List<Transform> p_list)
			{
				Ary_Vertex = new Vector3[p_list.Count];
				for( int i = 0; i < p_list.Count; i++)
				{
					Ary_Vertex [i] = p_list [i].position;
				}
				P_CachePositionsAndDistances();
			}

			/// <summary>
			/// Ary_Point gets one extra entry that repeats vertex 0 to close the loop.
			/// Ary_Distance[i] is the distance travelled to reach point i, so a unit square of 4
			/// vertices gives {0, 1, 2, 3, 4}.
			/// </summary>
			private void P_CachePositionsAndDistances()
			{
				// transfer the position of each point and distances between points to arrays for speed
				Ary_Point = new Vector3[Ary_Vertex.Length + 1];
				Ary_Distance = new float[Ary_Vertex.Length+1];

				float elapsedDistance = 0;
				for( int i = 0; i < Ary_Point.Length; ++i)
				{
					Vector3 wp = Ary_Vertex[i % Ary_Vertex.Length];
					Vector3 prewp = Ary_Vertex[ ( i + 1) % Ary_Vertex.Length];
					Vector3 p = wp;
					Vector3 pp = prewp;

					Ary_Point[i] = Ary_Vertex [i % Ary_Vertex.Length];
					Ary_Distance[i] = elapsedDistance;
					elapsedDistance += ( p - pp).magnitude;
				}
			}

			// this is used to return a position along the track, given a particular distance along
			// the path.
			public Vector3 GetRoutePosition( MoveParam p_mp, float dist)
			{
				int point = 0;
				if( null == Ary_Distance)
				{
					return Vector3.zero;
				}

				// The last cumulative entry is the length of the closed loop.
				Length = Ary_Distance[Ary_Distance.Length - 1];

				// position nodes aren't evenly spread, so we interpolate it
				if( dist > Length)
				{
					// A distance past the loop length means a lap has wrapped, so the scan
					// restarts from node 0. Otherwise it resumes from the Node left by the
					// previous call, so dist is expected not to decrease between calls that share
					// a MoveParam, as in Sampling.
					p_mp.Node = 0;
				}
				dist = Mathf.Repeat( dist, Length);
				// Stops at the first point whose cumulative distance reaches dist. With the unit
				// square, dist 2.5 stops at point 3, so the result lies between points 2 and 3.
				while( Ary_Distance[p_mp.Node] < dist)
				{
					p_mp.Node++;
				}
				point = p_mp.Node;

				// interpolate between the points to get accuate measurement
				p1n = (point - 1 + Ary_Vertex.Length) % Ary_Vertex.Length;                    // p1 point
				p2n = point;
				// The fraction uses Ary_Distance[p2n] before any modulo, so when point equals the
				// vertex count the closing distance is used. For dist 0, p1n is the last vertex
				// and the fraction is 1, which lands on vertex 0.
				m_I = Mathf.InverseLerp( Ary_Distance[p1n], Ary_Distance[p2n], dist);         // p2

				if( smoothRoute)
				{
					// smooth catmull-rom calculation between the two relevant points
					p0n = ( point - 2 + Ary_Vertex.Length) % Ary_Vertex.Length;               // p0 point
					p3n = ( point + 1) % Ary_Vertex.Length;                                   // p3 point
					// Wraps the extra closing index back to vertex 0 so the four Catmull-Rom
					// neighbours all index real vertices.
					p2n = p2n % Ary_Vertex.Length;                                         // p2 point

					// assign nearest 4 points for catmullrom calc
					P0 = Ary_Point[p0n];
					P1 = Ary_Point[p1n];
					P2 = Ary_Point[p2n];
					P3 = Ary_Point[p3n];

					return P_CatmullRom( P0, P1, P2, P3, m_I);
				}
				else
				{
					// simple linear lerp between the two points:

					p1n = ( point - 1 + Ary_Vertex.Length) % Ary_Vertex.Length;               // p1 point
					p2n = point;                                                            // p2 point
					// Here p2n is left unwrapped, which stays valid because Ary_Point repeats
					// vertex 0 at its last index.
					return Vector3.Lerp( Ary_Point[p1n], Ary_Point[p2n], m_I);
				}
			}

			// catmullRom curve calculation to smoothen path positions
			private Vector3 P_CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float i)
			{
				// Uniform Catmull-Rom: i = 0 yields p1 and i = 1 yields p2, with p0 and p3 only
				// shaping the tangents.
				return 0.5f * ((2f * p1) + (-p0 + p2) * i + (2f * p0 - 5f * p1 + 4f * p2 - p3) * i * i + (-p0 + 3f * p1 - 3 * p2 + p3) * i * i * i);
			}
		}
		#endregion

		/// <summary>
		/// The field initializers below run before this body, so Spline and Sampled already exist
		/// when their curves are assigned.
		/// </summary>
		public RouteData_FENRATRA( Curve_FENRATRA p_val)
		{
			Spline.Curve = p_val;
			Sampled.Curve = new Curve_FENRATRA();
		}

		#region param
		public	RouteCfg	Config{ get{ return m_Config;} set{ m_Config = value;}}
		#endregion

		#region field
		public	Data_Sampled	Sampled = new Data_Sampled();
		public	Data_Spline	Spline = new Data_Spline();
		private	RouteCfg	m_Config = new RouteCfg();
		#endregion

		static public void setCurve_Enter( Curve_FENRATRA p_curve, string p_name, int p_sn, float p_angle)
		{
			Curve_FENRATRA.CurveData_FENRATRA		_curve = null;

			if( null == _curve)
			{
				return;
			}

			_curve.Name = p_name;
			_curve.Enter = p_sn;
			_curve.EnterAngle = Vector_QUALARA.Angle_PI( p_angle);
			
			if( !p_curve.Dict.ContainsKey( p_name))
			{
				p_curve.Dict.Add( p_name, _curve);
			}
		}

		static public void setCurve_Exit( Curve_FENRATRA p_curve, string p_name, int p_sn, float p_angle)
		{
			if( !p_curve.Dict.ContainsKey( p_name))
			{
				return;
			}

			Curve_FENRATRA.CurveData_FENRATRA		_curve = p_curve.Dict[p_name];

			_curve.Exit = p_sn;
			_curve.ExitAngle = Vector_QUALARA.Angle_PI( p_angle);
		}

		static public void setCurve_Peak( Curve_FENRATRA p_curve, string p_name, int p_sn, float p_angle)
		{
			if( !p_curve.Dict.ContainsKey( p_name))
			{
				return;
			}

			Curve_FENRATRA.CurveData_FENRATRA		_curve = p_curve.Dict[p_name];

			_curve.Peak = p_sn;
			_curve.PeakAngle = Vector_QUALARA.Angle_PI( p_angle);
		}

		/// <summary>
		/// Resamples the spline at Config.Sampler_Distance spacing, then calls Sampled.Init. A
		/// 100-unit loop at 0.2 spacing gives 500 vertices, and the default 10-unit segment becomes
		/// an averaging span of 50 nodes. Spline.setPoints must have run first.
		/// </summary>
		public void Sampling()
		{
			float	straightLength;
			int		number;
			
			float	dist = 0;
			MoveParam	_mp = new MoveParam();
			_mp.Route = this;

			straightLength = Spline.Ary_Distance[Spline.Ary_Distance.Length-1];

			// Truncation drops a last partial step, so the sampled ring closes with a final
			// segment that can be shorter than the spacing.
			number = (int)( straightLength / Config.Sampler_Distance);
			Sampled.Curve.Length = number;
			Sampled.Ary_Vertex = new Vector3[number];
			for( int i = 0; i < number; i++)
			{
				dist = i * Config.Sampler_Distance;

				Sampled.Ary_Vertex[i] = Spline.GetRoutePosition( _mp, dist);

				// Each curve flag set to 1 is recorded at the current sample index, then set to 2
				// so the same event is not recorded again on later samples.
				if( 1 == _mp.EnterCurve)
				{
					setCurve_Enter( Sampled.Curve, _mp.Curve.Name, i, _mp.Curve.EnterAngle);
					_mp.EnterCurve = 2;
					_mp.ExitCurve = 0;
					_mp.PeakCurve = 0;
				}
				else if( 1 == _mp.ExitCurve)
				{
					setCurve_Exit( Sampled.Curve, _mp.Curve.Name, i, _mp.Curve.ExitAngle);
					_mp.EnterCurve = 0;
					_mp.ExitCurve = 2;
				}
				else if( 1 == _mp.PeakCurve)
				{
					setCurve_Exit( Sampled.Curve, _mp.Curve.Name, i, _mp.Curve.PeakAngle);
					_mp.PeakCurve = 2;
				}
			}

			Sampled.Init( ( int)( Config.Sampler_Segment / Config.Sampler_Distance), Config.RoadWidth);
		}
		public static void	Load_Ref( string p_id)
		{
			StringBuilder		_sb = new StringBuilder();
			iXmlNode_QUALARA		_root;
			XmlReader_QUALARA		_reader = new XmlReader_QUALARA();

			// Reads the route XML text from Resources into the builder before parsing.
			String_QUALARA.Load_FromResources( "FENRATRA/Config/Common/Route/" + p_id, _sb);

			_root = _reader.Parse( _sb);

			// Two passes are made. In the first, a config node seen before Default exists is
			// skipped while the route node creates Default. In the second, config is applied to
			// that route and route is skipped because Default is now set.
			_root.traversalChildren( P_Load, null);
			_root.traversalChildren( P_Load, null);
		}

		public static bool	P_Load( iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			switch( p_name)
			{
			case "config":
				if( null == Route_FENRATRA.Default)
				{
					break;
				}
				p_xn.traversalChildren( P_loadConfig, Route_FENRATRA.Default);
				break;
			case "route":
				// Unity's bool conversion of an Object is true when Default is assigned and not
				// destroyed, so an existing route is never rebuilt.
				if( Route_FENRATRA.Default)
					break;
				{
					Transform	parent = GO_QUALARA.Find( "/Stage/Routes/Route_CenterRing");
					Route_FENRATRA.Default = P_loadRoute( p_xn, parent);

					Route_FENRATRA.DefaultData = Route_FENRATRA.Default.RouteData;
				}
				break;
			}

			return true;
		}

		private static	float	P_parseText_Float( iXmlNode_QUALARA p_xn)
		{
			float	c;
			// Parses with the invariant culture so a decimal point reads the same under every
			// locale; text that fails to parse gives 0.
			float.TryParse( p_xn.text(), NumberStyles.Float, CultureInfo.InvariantCulture, out c);
			return c;
		}

		private static	int	P_parseText_Int( iXmlNode_QUALARA p_xn)
		{
			int	c;
			// Uses the current culture; text that fails to parse yields 0.
			int.TryParse( p_xn.text(), out c);
			return c;
		}

		private	static	bool	P_loadConfig( iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			// p_ud must be a Route_FENRATRA; the cast throws on any other object.
			Route_FENRATRA	route = ( Route_FENRATRA)p_ud;

			switch( p_name)
			{
			case "road-width":
				route.RouteData.Config.RoadWidth = P_parseText_Float( p_xn);
				break;

			case "sensitive":
				route.RouteData.Config.Sensitive = P_parseText_Float( p_xn);
				DevGUI_QUALARA_FENRATRA.Value = route.RouteData.Config.Sensitive;
				break;
			case "deadzone":
				route.RouteData.Config.DeadZone = P_parseText_Float( p_xn);
				break;
			case "sampler":
				p_xn.traversalChildren( P_loadConfig_Sampler, route);
				break;
			case "debug":
				p_xn.traversalChildren( P_loadConfig_Debug, route);
				break;
			}

			return true;
		}

		private	static	bool	P_loadConfig_Sampler( iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			Route_FENRATRA	route = ( Route_FENRATRA)p_ud;

			switch( p_name)
			{
			case "distance":
				{
					float	_dist = P_parseText_Float( p_xn);
					// Clamps the spacing to at least 0.01 so Sampling's divisions by
					// Sampler_Distance cannot divide by zero. A value of 0 becomes 0.01.
					if( _dist < 0.01f)
					{
						_dist = 0.01f;
					}
					route.RouteData.Config.Sampler_Distance = _dist;
					
				}
				break;
			case "segment":
				// Not clamped; a segment of 0 makes the averaging span 0, and every AngleAry_Ave
				// entry becomes 0.
				route.RouteData.Config.Sampler_Segment = P_parseText_Int( p_xn);
				break;
			}

			return true;
		}

		private	static	bool	P_loadConfig_Debug( iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			Route_FENRATRA	route = ( Route_FENRATRA)p_ud;

			switch( p_name)
			{
			case "line":
				p_xn.traversalChildren( P_loadConfig_Debug_Line, route);
				break;
			case "collide":
				route.RouteData.Config.Debug.Collide = P_parseText_Int( p_xn);
				break;
			case "impact":
				route.RouteData.Config.Debug.Impact = P_parseText_Int( p_xn);
				break;
			case "rule":
				route.RouteData.Config.Debug.Rule = P_parseText_Int( p_xn);
				break;
			case "skid":
				route.RouteData.Config.Debug.Skid = P_parseText_Int( p_xn);
				break;
			}

			return true;
		}

		private	static	bool	P_loadConfig_Debug_Line( iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			Route_FENRATRA	route = ( Route_FENRATRA)p_ud;

			switch( p_name)
			{
			case "spline":
				route.RouteData.Config.Debug.Line.Spline = P_parseText_Int( p_xn);
				break;
			case "center":
				route.RouteData.Config.Debug.Line.Center = P_parseText_Int( p_xn);
				break;
			case "left":
				route.RouteData.Config.Debug.Line.Left = P_parseText_Int( p_xn);
				break;
			case "right":
				route.RouteData.Config.Debug.Line.Right = P_parseText_Int( p_xn);
				break;
			}

			return true;
		}

		private	static	Route_FENRATRA	P_loadRoute( iXmlNode_QUALARA p_xn, Transform p_tf)
		{
			string	_name;
			float[]	_ary;

			GameObject			_go;
			Transform			_point;
			iXmlNode_QUALARA		_children;
			iXmlNode_QUALARA		_c;
			Route_FENRATRA	r = null;

			List<Transform>	list = new List<Transform>();

			//destroy previous
			GO_QUALARA.destroyChildren( p_tf);
			r = p_tf.gameObject.AddComponent<Route_FENRATRA>();
			r.Init(Curve_FENRATRA.Default);
			
			_children = p_xn.children();
			for( int i = 0; i < _children.length(); i++)
			{
				_c = _children.eq( i);
				// Each child node becomes a GameObject named by its name attribute and parented
				// under p_tf. Its text must hold at least three floats (x, y, z), or the index
				// below throws.
				_name = _c.attr( "name");
				_go = new GameObject( _name);
				_point = _go.transform;
				_point.parent = p_tf;
				
				_name = _c.text();
				_ary = String_QUALARA.toArray_Float( _name);
				_point.position = new Vector3( _ary[0], _ary[1], _ary[2]);
				
				list.Add( _point);
			}

			// Setting the points builds the spline caches. Sampling still has to be called before
			// the sampled ring can be used.
			r.RouteData.Spline.setPoints( list);
			return r;
		}
	}

	public	class	RouteTrack_FENRATRA
	{
	}

	public class	RoutePoint : MonoBehaviour
	{
		public Vector3	Pos_From;
		public	Vector3	Pos_To;
		public	Vector3	Direction;

		public RoutePoint( Vector3 p_from, Vector3 p_to, Vector3 p_dir)
		{
			Pos_From = p_from;
			Pos_To = p_to;
			Direction = p_dir;
		}
	}
}
