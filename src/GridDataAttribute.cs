using System;

namespace Sellerix.JqGrid.Rcl;

/// <summary>
/// Аттребут для установки свойств элемента Grid для модели
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class GridDataAttribute : Attribute
{
    public bool CanSort { get; set; }

    public bool CanSearch { get; set; }

    ///<summary>
    /// Can show in menu
    ///</summary>
    public bool Menu { get; set; }

    public bool Editable { get; set; }

    public bool Key { get; set; }

    ///<summary>
    /// Url поля (сам адрес будет содержать строку вида: Link + "/" + "ID"
    ///</summary>
    public string Link { get; set; }

    public string DbColumnName { get; set; }

    /// <summary>
    /// Applies to properties only, at most once each. Every flag is a plain bool, so a flag not set
    /// on the attribute reads as false.
    /// </summary>
    public bool Hidden { get; set; }
}
