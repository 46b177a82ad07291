// Stand-in for UnityEngine.Renderer (Unity 4): enabled flag and materials; nothing is drawn.
// Reading .material/.materials the first time makes this renderer's own copies ("<name> (Instance)").
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		[SerializeField]
		Material[] m_Materials = new Material[0];
		Material[] m_Instances = new Material[0];

		public Renderer()
		{
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				Material[] ary = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				ary[0] = value;
				m_Materials = ary;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0 || m_Materials[0] == null)
				{
					return null;
				}
				P_Instantiate(0);
				return m_Materials[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
				{
					if (m_Materials[i] != null)
					{
						P_Instantiate(i);
					}
				}
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		void P_Instantiate(int p_index)
		{
			Material m = m_Materials[p_index];
			foreach (Material inst0 in m_Instances)
			{
				if (ReferenceEquals(inst0, m))
				{
					return;
				}
			}
			Material inst = new Material(m);
			inst.name = m.name + " (Instance)";
			Material[] ary = (Material[])m_Materials.Clone();
			ary[p_index] = inst;
			m_Materials = ary;
			Material[] insts = new Material[m_Instances.Length + 1];
			m_Instances.CopyTo(insts, 0);
			insts[m_Instances.Length] = inst;
			m_Instances = insts;
		}
	}
}
