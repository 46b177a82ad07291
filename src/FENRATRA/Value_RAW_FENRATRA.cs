/*
 * Turns a UTF-8 byte buffer into comma-split rows. The first line becomes the column names in
 * Ary_Name, and every later line becomes a string array in AA_Value. The table classes read
 * AA_Value purely by column position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace FENRATRA
{
	public class Value_RAW_FENRATRA
	{
		public string[] Ary_Name;
		public string[][] AA_Value;

		public Value_RAW_FENRATRA()
		{
		}

		public static Value_RAW_FENRATRA Load(byte[] p_buf)
		{
			Value_RAW_FENRATRA data = new Value_RAW_FENRATRA();

			data.Parse(p_buf, Encoding.UTF8);
			return data;
		}

		public void Parse(byte[] p_buf, Encoding p_enc)
		{
			int index = 0;
			string line;
			StreamReader sr;
			List<string[]> list = new List<string[]>();

			sr = new StreamReader(new MemoryStream(p_buf), p_enc);
			// Lines are split on every comma with no quoting. A cell containing a comma would add
			// a column and shift every later field, and a blank line still yields a one-element
			// row.
			while (sr.Peek() > -1)
				{
					line = sr.ReadLine();
					if (index == 0)
						P_Parse_Name(line);
					else
						this.P_Parse_Value(line, list);
					index++;
				}

			this.AA_Value = list.ToArray();
		}

		private void P_Parse_Name(string p_val)
		{
			this.Ary_Name = p_val.Split(',');
		}

		private void P_Parse_Value(string p_val, List<string[]> p_list)
		{
			string[] ary = p_val.Split(',');
			p_list.Add(ary);
		}


	}
}
