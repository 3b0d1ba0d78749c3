using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace Evrerel;

/// <summary>
/// 数据表基类
/// </summary>
public abstract class BaseTable
{
    /// <summary>
    /// 主键ID
    /// </summary>
    [Key]
    [StringLength(40)]
    [Comment("主键ID")]
    public string Id { get; set; }
}
