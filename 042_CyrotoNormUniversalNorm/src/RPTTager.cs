/*
 * Holds one report item as a set of string formulas (type flag, content, condition, order, group
 * and computed value) plus an X/Y grid position, and turns it into XML and back. Serialize fills a
 * key/value structure from NormUtility.GetNormColumnStruct with each property under its own name
 * and hands it to NormUtility.Serialize. Deserialize reads the same names back from
 * NormUtility.DeSerializeNormColumn. Both methods are virtual, so NormTager can replace them with
 * its longer key list.
 */
using System;
using System.Data;
using Cyroto.Common.Encoder;

namespace Cyroto.Norm.UniversalNorm
{
	/// <summary>
	/// 报表条目
	/// </summary>
	[Serializable]
	public class RPTTager:IRPTTager
	{
		
		
		/// <summary>
		/// 类型标记
		/// </summary>
		private string _TypeFlag = "";
		/// <summary>
        /// 表达式内容
		/// </summary>
		private string _Content = "";
		/// <summary>
		/// 过滤条件公式
		/// </summary>
		private string _Condition = "";
		/// <summary>
		/// 排序公式
		/// </summary>
		private string _Order = "";
		/// <summary>
		/// 分组公式
		/// </summary>
		private string _Group = "";
		/// <summary>
		/// 计算获得的值
		/// </summary>
		private string _Value = "";
		
		/// <summary>
		/// x
		/// </summary>
		public int _X = -1;
		/// <summary>
		/// y
		/// </summary>
		public int _Y = -1;

		public RPTTager()
		{
		}
		
		/// <summary>
		/// 类型标记
		/// </summary>
		public string TypeFlag
		{
			set
			{
				this._TypeFlag = value;
			}
			get
			{
				return this._TypeFlag;
			}
		}
		/// <summary>
		/// 如果 类型是公式，则 内容是公式表达式，如果是扩展格式方式，依据不同类型，是不用的内容。
		/// </summary>
		public string Content
		{
			set
			{
				this._Content = value;
			}
			get
			{
				return this._Content;
			}
		}
		/// <summary>
		/// 查询公式
		/// </summary>
		public string Condition
		{
			set
			{
				this._Condition = value;
			}
			get
			{
				return this._Condition;
			}
		}
		/// <summary>
		/// 排序公式
		/// </summary>
		public string Order
		{
			set
			{
				this._Order = value;
			}
			get
			{
				return this._Order;
			}
		}
		/// <summary>
		/// 分组公式
		/// </summary>
		public string Group
		{
			set
			{
				this._Group = value;
			}
			get
			{
				return this._Group;
			}
		}
		/// <summary>
		/// 如果是公式形式，返回计算获得的值
		/// </summary>
		public string Value
		{
			set
			{
				this._Value = value;
			}
			get
			{
				return this._Value;
			}
		}
		/// <summary>
		/// 序列化成xml
		/// </summary>
		public virtual string Serialize()
		{
			// Every string property starts as an empty string and X and Y start at -1, so a fresh
			// item is written without null values. X and Y are written as decimal text, so -1
			// becomes "-1" and parses back to -1.
			DataSet ds = NormUtility.GetNormColumnStruct();
			DataSetCoder.SetProperty(ref ds,0, "NAME", "TypeFlag", "VALUE", TypeFlag);
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "Value", "VALUE", Value);
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "Order", "VALUE", Order);
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "Group", "VALUE", Group);
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "Content", "VALUE", Content);
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "Condition", "VALUE", Condition);
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "X", "VALUE", X.ToString());
			DataSetCoder.SetProperty(ref ds, 0, "NAME", "Y", "VALUE", Y.ToString());
		
			return NormUtility.Serialize(ds);
		}
		/// <summary>
		/// 反序列化
		/// </summary>
		public virtual void Deserialize(string Xml)
		{
			// Properties are assigned in the order they are read. If X or Y is not whole-number
			// text, int.Parse throws after the six string properties have already been
			// overwritten.
			DataSet ds = NormUtility.DeSerializeNormColumn(Xml);

			TypeFlag = DataSetCoder.GetProperty(ds, 0, "NAME", "TypeFlag", "VALUE").ToString();
			Value = DataSetCoder.GetProperty(ds, 0, "NAME", "Value", "VALUE").ToString();
			Order = DataSetCoder.GetProperty(ds, 0, "NAME", "Order", "VALUE").ToString();
			Group = DataSetCoder.GetProperty(ds, 0, "NAME", "Group", "VALUE").ToString();
			Content = DataSetCoder.GetProperty(ds, 0, "NAME", "Content", "VALUE").ToString();
			Condition = DataSetCoder.GetProperty(ds, 0, "NAME", "Condition", "VALUE").ToString();
			X = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "X", "VALUE").ToString());
			Y = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "Y", "VALUE").ToString());
		}
	

        /// <summary>
        /// x
        /// </summary>
		public int X
		{
			// X and Y wrap the public fields _X and _Y, so writing through either the field or the
			// property changes the same value.
			get
			{
				return _X;
			}
			set
			{
				_X = value;
			}
		}
		/// <summary>
		/// y
		/// </summary>
		public int Y
		{
			get
			{
				return _Y;
			}
			set
			{
				_Y = value;
			}
		}
	}
}
