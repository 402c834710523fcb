using System;
using System.Collections.Generic;
using System.Text;
using DG.Common.Utils;

namespace DG.DB.Parsing
{
	/// <summary>
	/// Represents a whole query, with all of the parts that compose a query unit.
	/// </summary>
	public class QueryPart
	{
		public SelectPart selectPart = new SelectPart();
		public FromPart fromPart = new FromPart();
		public WherePart wherePart = new WherePart();
		public OrderPart orderPart = new OrderPart();
		public GroupPart groupPart = new GroupPart();

		/// <summary>
		/// Rebuilds SQL by joining the chosen parts in the fixed order SELECT, FROM, WHERE, GROUP
		/// BY, ORDER BY. Each part adds its own leading keyword and spacing, and an empty part adds
		/// nothing.
		/// </summary>
		public string Reconstitute()
		{
			return Reconstitute(QueryParts.All);
		}
		public string Reconstitute(QueryParts parts)
		{
			string sqlString = "";
			if (DG.Common.Utils.Enum.HasFlag(parts, QueryParts.Select))
			{
				sqlString += selectPart.ToString();
			}
			if (DG.Common.Utils.Enum.HasFlag(parts, QueryParts.From))
			{
				sqlString += fromPart.ToString();
			}
			if (DG.Common.Utils.Enum.HasFlag(parts, QueryParts.Where))
			{
				sqlString += wherePart.ToString();
			}
			if (DG.Common.Utils.Enum.HasFlag(parts, QueryParts.GroupBy))
			{
				sqlString += groupPart.ToString();
			}
			if (DG.Common.Utils.Enum.HasFlag(parts, QueryParts.OrderBy))
			{
				sqlString += orderPart.ToString();
			}
			return sqlString;
		}
	}

	/// <summary>
	/// Represents the select segment in a given sql query.
	/// </summary>
	public class SelectPart
	{
		/// <summary>
		/// The query criteria for the given select statement declaration.  e.g. SELECT|DISTINCT|ALL
		/// </summary>
		public string selectCriteria = "";
		/// <summary>
		/// The select data fields that get returned by the current select statement.  A projection set.
		/// </summary>
		public List<SelectField> selectFields = new List<SelectField>();

		public int StartIndex;

		public int EndIndex;

		public override string ToString()
		{
			return ToString(false);
		}

		/// <summary>
		/// With bFixDupeNames, an unnamed field gets an alias: FieldN for an expression with
		/// sub-nodes, otherwise the text after the first dot plus its index, for example t.Id at
		/// index 2 becomes Id2 when another field's text also contains "Id".
		/// </summary>
		public string ToString(bool bFixDupeNames)
		{
			StringBuilder sbSelectPart = new StringBuilder();
			if (selectFields != null)
			{
				int cnt = selectFields.Count;
				if (cnt > 0)
				{
					sbSelectPart.Append(" SELECT ");
					sbSelectPart.Append(selectCriteria + " ");
					for (int idx = 0; idx < cnt; idx++)
					{
						sbSelectPart.Append(selectFields[idx].value);
						if (!string.IsNullOrEmpty(selectFields[idx].name))
						{
							sbSelectPart.Append(" AS " + selectFields[idx].name);
						}
						else if (bFixDupeNames)
						{
							SelectField field1 = selectFields[idx];
							if (field1.subNodes != null && field1.subNodes.Count > 0)
							{
								sbSelectPart.Append(" AS Field" + idx);
							}
							else
							{
								string sField = field1.value;
								int nIndex = sField.IndexOf('.');
								if (nIndex > 0)
								{
									sField = sField.Substring(nIndex);
									sField = sField.TrimStart('.');
								}
								// Find returns the first field whose text contains sField, so the
								// field itself found first means no alias is added, even if a
								// later field shares the name.
								SelectField field2 = selectFields.Find(f1 => f1.value.Contains(sField));
								if (field2 != null && field2 != field1)
								{
									sbSelectPart.Append(" AS " + sField + idx);
								}
							}
						}
						sbSelectPart.Append((idx == cnt - 1) ? " " : ",");
					}
				}
			}
			return sbSelectPart.ToString();
		}
	}
	public class LogicExpressionOp : IQueryNode
	{
		public LogicExpressionOp(string sOp)
		{
			_sValue = sOp;
		}
		private string _sValue = "";
		
		public string value
		{
			get { return _sValue; }
		}

		public NodeType nodeType
		{
			get { return NodeType.LEAF; }
		}

		public List<IQueryNode> subNodes
		{
			get { return null; }
		}
	}

	public class SelectField : IQueryNode
	{
		public SelectField()
		{

		}

		public SelectField(string sInitialValue)
		{
			_value = sInitialValue;
		}

		public SelectField Clone()
		{
			SelectField clone = new SelectField();
			clone.value = _value;
			// Sub-nodes are copied by reference, so the clone and the original share the same node
			// objects.
			clone.subNodes.AddRange(_subNodes.ToArray());
			clone.nodeType = _nodeType;
			clone.alias = alias;
			clone.name = name;

			return clone;
		}

		#region vars
		public string name;
		public string alias;
		private string _value;
		private NodeType _nodeType;
		internal TokenType _tokenType;
		private List<IQueryNode> _subNodes = new List<IQueryNode>();
		#endregion

		public string value
		{
			get { return _value; }
			set { _value = value; }
		}
		public NodeType nodeType
		{
			get { return _nodeType; }
			set { _nodeType = value; }
		}
		public string TokenType
		{
			get { return _tokenType.ToString(); }
		}
		public List<IQueryNode> subNodes
		{
			get { return _subNodes; }
		}

		/// <summary>
		/// The alias is used only when name is set; otherwise the raw value is returned.
		/// </summary>
		public override string ToString()
		{
			if (name == null)
			{
				return value;
			}
			else
			{
				if (!string.IsNullOrEmpty(alias))
				{
					return alias + "." + name;
				}
				else
				{
					return name;
				}
			}
		}
	}

	public class QueryCondition : IQueryNode
	{
		private string _value;
		private NodeType _nodeType;
		public string value
		{
			get { return _value; }
			set { _value = value; }
		}

		public NodeType nodeType
		{
			get { return _nodeType; }
			set { _nodeType = value; }
		}
		private List<IQueryNode> _subNodes = new List<IQueryNode>();
		public List<IQueryNode> subNodes
		{
			get { return _subNodes; }
		}
	}

	public class FromPart
	{
		/// <summary>
		/// The data sources that are used by this current sql statement.
		/// </summary>
		public List<FromSource> fromSources = new List<FromSource>();

		public int StartIndex;
		public int EndIndex;

		public override string ToString()
		{
			StringBuilder sbFromPart = new StringBuilder();
			if (fromSources != null)
			{
				int cnt = fromSources.Count;
				if (cnt > 0)
				{
					sbFromPart.Append(" FROM ");

					for (int idx = 0; idx < cnt; idx++)
					{
						sbFromPart.Append(fromSources[idx].value + " ");
					}
				}
			}

			return sbFromPart.ToString();
		}
	}

	
	public class FromSource
	{
		/// <summary>
		/// If this current source is a direct sql table with no alias, then the source will contain the value.  Only available if subquerysource is false.
		/// </summary>
		public string source;
		/// <summary>
		/// The 'as' alias for the current query source.s
		/// </summary>
		public string alias;
		/// <summary>
		/// The textual representation of the source, no matter what type of table source.
		/// </summary>
		/// <remarks> Contains the text that will be used to construct the given statement.</remarks>
		public string value;
		/// <summary>
		/// Defines how the given source interacts with the previous/preceding data source.
		/// </summary>
		public NodeType nodeType;
		/// <summary>
		/// If this source is a fake subquery of criteria, then the criteria will represent some type of In, Exists, Not Exists, Not In, or others.
		/// </summary>
		public Criteria criteria;
		/// <summary>
		/// Since sql statements can be recursively nested, a data source can be a subquery source for a sql query.  These sources will not be aliased.
		/// </summary>
		public QueryPart subquerysource;
	}

	public class WherePart
	{
		public Criteria whereCriteria = new Criteria();

		public int StartIndex;
		public int EndIndex;

		public int GetRowCount()
		{
			return whereCriteria.subNodes == null ? 0 : whereCriteria.subNodes.Count;
		}

		public override string ToString()
		{
			if (whereCriteria.subNodes != null && whereCriteria.subNodes.Count > 0)
			{
				// A Criteria with no sub-node list yet produces no WHERE clause.
				return " WHERE " + whereCriteria.value;
			}
			return "";
		}
	}
	public class Criteria : IQueryNode
	{
		#region IQueryNode Members

		private List<IQueryNode> _subNodes;

		public string value
		{
			get 
			{
				// With several nodes, the text is built from the last node backwards: each earlier
				// node's "[token]" prefix, the part before the last "]:", is replaced in the text
				// built so far by its own right-hand part in parentheses.
				if (subNodes != null && subNodes.Count > 1)
				{
					string sBelow = " ";
					int maxIdx = subNodes.Count-1;
					for (int i = maxIdx; i >= 0; i--) 
					{
						string sVal = subNodes[i].value;
						if (i == maxIdx)
						{
							// A last node that is itself only a [PxRs...] token is kept whole as
							// the starting text.
							if (sVal.StartsWith("[PxRs") && sVal.EndsWith("]"))
							{
								sBelow = sVal;
							}
							else
							{
								// Only get "LEFT" part of token that ends with ]:
								// PxRs001
								// The path for the value looks like [L5.L5.L5]:col.222, so we skip to the first "]:" then get the value
								sBelow += sVal.Substring(sVal.LastIndexOf("]:")+2);
							}
						} 
						else
						{
							// Only replace the "LEFT" part of the token
							// [PxRs001]:CCNum,[PxRs002]:ExpMonth,[PxRs003]:ExpYear
							// [PxRs001] / col must map to "PxRsResult[PxRs002]:ExpMonth/ExpYear"
							// [PxRs002] / ExpMonth must map to "PxRsResult[PxRs003]:ExpYear"
							string sSearch = sVal.Substring(0, sVal.LastIndexOf("]:")+1);
							sBelow = sBelow.Replace(sSearch, "(" + sVal.Substring(sVal.LastIndexOf("]:")+2) + ")");
						}
					}
					return sBelow + " ";
				}
				else if (subNodes != null && subNodes.Count == 1)
				{
					return " " + subNodes[0].value + " ";
				}
				return " ";
			}
		}

		/// <summary>
		/// The node type is fixed at LEAF; there is no setter.
		/// </summary>
		private NodeType _nodeType = NodeType.LEAF;
		public NodeType nodeType
		{
			get { return _nodeType; }
		}

		public List<IQueryNode> subNodes
		{
			get { return _subNodes; }
			set { _subNodes = value; }
		}

		#endregion
	}
	public class OrderPart
	{
		public List<OrderCondition> orderConditions = new List<OrderCondition>();

		public int StartIndex;

		public int EndIndex;

		public override string ToString()
		{
			StringBuilder sbOrderPart = new StringBuilder();
			if (orderConditions != null)
			{
				int cnt = orderConditions.Count;
				if (cnt > 0)
				{
					sbOrderPart.Append(" ORDER BY ");

					for (int idx = 0; idx < cnt; idx++)
					{
						sbOrderPart.Append(orderConditions[idx].value + ((idx == cnt - 1) ? " " : ", "));
					}
				}
			}

			return sbOrderPart.ToString();
		}
	}

	public class OrderCondition
	{
		public string name;
		public string alias;
		public string value;
		public OrderDirection direction;
	}

	public class GroupPart
	{
		public List<GroupCondition> groupConditions = new List<GroupCondition>();

		public int StartIndex;
		public int EndIndex;

		public override string ToString()
		{
			StringBuilder sbGroupPart = new StringBuilder();
			if (groupConditions != null)
			{
				int cnt = groupConditions.Count;
				if (cnt > 0)
				{
					sbGroupPart.Append(" GROUP BY ");
					for (int idx = 0; idx < cnt; idx++)
					{
						sbGroupPart.Append(groupConditions[idx].value + ((idx == cnt - 1) ? " " : ", "));
					}
				}
			}
			return sbGroupPart.ToString();
		}
	}

	public class GroupCondition
	{
		public string name;
		public string alias;
		public string value;
	}
}
