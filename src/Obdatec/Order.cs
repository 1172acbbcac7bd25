using System.Collections.Generic;

namespace Obdatec
{
/// <summary>
/// 提现 单个订单的 json 数据
/// </summary>
public class OrdertListItem
{
    public string kbOrderId { get; set; }
    public string orderId { get; set; }
    public string productId { get; set; }
    public int quantity { get; set; }
}

/// <summary>
/// 提现 订单的 json 数据
/// </summary>
public class Order
{
    public List<OrdertListItem> ordertList { get; set; }
}

/// <summary>
/// 报余额 上报成功后的，后台返回的 json 数据
/// </summary>
public class ReportInfo
{
    public string msg { get; set; }
    public string ret { get; set; }
}

}
