/*
 * Builds a WHERE-clause fragment from an ordered list of Condition entries. The Add methods append
 * parenthesis, AND, OR and comparison entries in call order. ToQueryString walks the list once and
 * appends each entry's text from StringTable pieces, the field name and the values' ToSql or
 * ToLikeText output. No checks are made on order or parenthesis balance, so the caller must add
 * entries in the sequence the SQL needs.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 検索条件式を表す Where 式。
/// </summary>
public sealed class ConditionList : List<Condition>
{
	/// <summary>
	/// 左カッコ式を構築します。
	/// </summary>
	public void AddOpenParen()
	{
		this.Add(new Condition(ConditionKind.OpenParen));
	}

	/// <summary>
	/// 右カッコ式を構築します。
	/// </summary>
	public void AddCloseParen()
	{
		this.Add(new Condition(ConditionKind.CloseParen));
	}

	/// <summary>
	/// AND式を構築します。
	/// </summary>
	public void AddAnd()
	{
		this.Add(new Condition(ConditionKind.And));
	}

	/// <summary>
	/// OR式を構築します。
	/// </summary>
	public void AddOr()
	{
		this.Add(new Condition(ConditionKind.Or));
	}

	/// <summary>
	/// 条件式を構築します。
	/// </summary>
	/// <param name="sFieldName">項目物理名</param>
	/// <param name="opType">比較演算子</param>
	/// <param name="vaConstantValue">指定値 or 項目物理名</param>
	public void AddCondition(string sFieldName, CompareOp opType, Formatter vaConstantValue)
	{
		// This overload and the NumericValue one below differ only in the value type handed to the
		// Condition constructor.
		this.Add(new Condition(sFieldName, opType, vaConstantValue));
	}

	/// <summary>
	/// 条件式を構築します。
	/// </summary>
	/// <param name="sFieldName">項目物理名</param>
	/// <param name="opType">比較演算子</param>
	/// <param name="vaConstantValue">指定値 or 項目物理名</param>
	public void AddCondition(string sFieldName, CompareOp opType, NumericValue vaConstantValue)
	{
		this.Add(new Condition(sFieldName, opType, vaConstantValue));
	}

	/// <summary>
	/// SQL 文に変換します。
	/// </summary>
	/// <returns>SQL 文。</returns>
	public string ToQueryString()
	{
		// 変換処理

		StringBuilder wheres = new StringBuilder();		// 検索条件式
		Condition wItem;                                // 検索条件項目
		int valueIdx;                                   // 項目ｲﾝﾃﾞｯｸｽ
		ConditionKind prevType = ConditionKind.None;	// 前検索条件式種別
		CompareOp prevOpType = CompareOp.Equal;			// 比較演算子種別

		// Entries are emitted in list order with no separator added between them, so any spacing
		// in the result comes only from the appended pieces.
		foreach (Condition wItem_ in this)
		{
			wItem = wItem_;

			// 検索条件式：0=指定なし,1=(,2=),3=AND,4=OR,5=検索条件項目

			switch (prevType = wItem.Kind)
			{
				case ConditionKind.OpenParen:
					wheres.Append('(');
					break;
				case ConditionKind.CloseParen:
					wheres.Append(')');
					break;
				case ConditionKind.And:
					wheres.Append(StringTable.Get(1764304275));
					break;
				case ConditionKind.Or:
					wheres.Append(StringTable.Get(1764304271));
					break;
				case ConditionKind.Text:
					// Text entries append FieldName verbatim, with no quoting or operator.
					wheres.Append(wItem.FieldName);
					break;
				case ConditionKind.Item:
					wheres.Append(StringTable.Get(1764304314) + wItem.FieldName + StringTable.Get(1764304306));
					switch (prevOpType = wItem.Operator)
					{
						case CompareOp.Equal:
							// The six plain comparisons read only Values[0]; any further values
							// are ignored.
							wheres.Append(StringTable.Get(1764304298) + wItem.Values[0].ToSql());
							break;
						case CompareOp.NotEqual:
							wheres.Append(StringTable.Get(1764304290) + wItem.Values[0].ToSql());
							break;
						case CompareOp.GreaterThan:
							wheres.Append(StringTable.Get(1764304347) + wItem.Values[0].ToSql());
							break;
						case CompareOp.GreaterOrEqual:
							wheres.Append(StringTable.Get(1764304339) + wItem.Values[0].ToSql());
							break;
						case CompareOp.LessThan:
							wheres.Append(StringTable.Get(1764304332) + wItem.Values[0].ToSql());
							break;
						case CompareOp.LessOrEqual:
							wheres.Append(StringTable.Get(1764304324) + wItem.Values[0].ToSql());
							break;
						case CompareOp.StartsWith:
						case CompareOp.NotStartsWith:
						case CompareOp.EndsWith:
						case CompareOp.NotEndsWith:
						case CompareOp.Contains:
						case CompareOp.NotContains:
							// The Not variants first append the shared negation piece, which NotIn
							// and NotBetween also use. A '%' goes before the value for EndsWith
							// and Contains, and after it for StartsWith and Contains. For Contains
							// with the value abc, the output is the LIKE piece, then %, then the
							// ToLikeText of abc, then %, then a single quote.
							if (wItem.Operator == CompareOp.NotStartsWith || wItem.Operator == CompareOp.NotEndsWith || wItem.Operator == CompareOp.NotContains)
							{
								wheres.Append(StringTable.Get(1764304381));
							}
							wheres.Append(StringTable.Get(1764304360));
							if (wItem.Operator == CompareOp.EndsWith || wItem.Operator == CompareOp.NotEndsWith || wItem.Operator == CompareOp.Contains || wItem.Operator == CompareOp.NotContains)
							{
								wheres.Append('%');
							}
							wheres.Append(wItem.Values[0].ToLikeText());
							if (wItem.Operator == CompareOp.StartsWith || wItem.Operator == CompareOp.NotStartsWith || wItem.Operator == CompareOp.Contains || wItem.Operator == CompareOp.NotContains)
							{
								wheres.Append('%');
							}
							wheres.Append('\'');
							break;
						case CompareOp.In:
						case CompareOp.NotIn:
							if (wItem.Operator == CompareOp.NotIn)
							{
								wheres.Append(StringTable.Get(1764304381));
							}
							wheres.Append(StringTable.Get(1764304358));
							// Values are joined with commas, so three values give v0,v1,v2 before
							// the closing paren. An empty Values leaves nothing between the opener
							// piece and ')'.
							for (valueIdx = 0; valueIdx < wItem.Values.Count; ++valueIdx)
							{
								if (valueIdx != 0)
								{
									wheres.Append(',');
								}
								wheres.Append(wItem.Values[valueIdx].ToSql());
							}
							wheres.Append(')');
							break;
						case CompareOp.Between:
						case CompareOp.NotBetween:
							if (wItem.Operator == CompareOp.NotBetween)
							{
								wheres.Append(StringTable.Get(1764304381));
							}
							// Between reads exactly Values[0] and Values[1] and joins them with
							// the same StringTable entry that the And case appends.
							wheres.Append(StringTable.Get(1764304145) + wItem.Values[0].ToSql() + StringTable.Get(1764304275) + wItem.Values[1].ToSql());
							break;
					}
					break;
			}
		}

		// An empty list returns an empty string.
		return wheres.ToString();
	}
}
