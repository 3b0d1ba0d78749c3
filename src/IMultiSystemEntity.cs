namespace Evrerel;

/// <summary>
/// 多系统实体：按系统分类ID区分的数据
/// </summary>
public interface IMultiSystemEntity
{
}
