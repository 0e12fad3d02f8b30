/*
 * Holds one field's physical name, its lower-cased form and three RecordKind2 values, all set once
 * in the constructor and read-only afterwards.
 */
using System;

/// <summary>
/// フィールド情報を表します。
/// </summary>
public sealed class ColumnInfo
{
  #region P u b l i c

  /// <summary>
  /// 物理名を表します。
  /// </summary>
  public readonly string Name;

  /// <summary>
  /// 物理名(小文字変換後)を表します。
  /// </summary>
  public readonly string LowerName;

  public readonly RecordKind2 Primary;

  public readonly RecordKind2 Secondary;

  public readonly RecordKind2 Tertiary;

  /// <summary>
  /// フィールド情報を表すインスタンスを生成します。
  /// 値の代入以外実行しません。
  /// </summary>
  public ColumnInfo(string sName, RecordKind2 oType, RecordKind2 oConvFromQuery, RecordKind2 oConvToQuery)
  {
	  Name = sName;
	  // ToLower uses the current culture, and a null sName throws here, so no instance is created.
	  LowerName = sName.ToLower();
	  Primary = oType;
	  Secondary = oConvFromQuery;
	  Tertiary = oConvToQuery;
  }

  #endregion	// P u b l i c
}
