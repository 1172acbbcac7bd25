/*
 * Integer codes for payment channels. The values are not contiguous (−1, 0–7, 9–11, 13, then
 * 100–116), so callers compare against the names and cannot loop over a range. Being const, they
 * are read through the type name, for example PayTypeDef.PAY_TYPE_Free.
 */
using UnityEngine;

public class PayTypeDef : MonoBehaviour
{
    /// <summary>
    /// −1 and 0 are the two codes without a billing provider, and every other code names a
    /// provider.
    /// </summary>
    public const int PAY_TYPE_Free = -1;//免计费
    public const int PAY_TYPE_NOFEE = 0;//无计费
    public const int PAY_TYPE_QPAY = 1;//腾讯MOL
    public const int PAY_TYPE_MM = 2;//移动MM
    public const int PAY_TYPE_CMGAME = 3; //移动游戏交易中心
    public const int PAY_TYPE_UNI = 4;//联通
    public const int PAY_TYPE_UNIWo = 5;//联通wo+
    public const int PAY_TYPE_CTEStore = 6;//电信
    public const int PAY_TYPE_Egame = 7;//电信游戏接口
    public const int PAY_TYPE_Telecom = 9;//电信天翼空间计费-中间件
    public const int PAY_TYPE_AliPay = 10;//ALIPAY支付
    public const int PAY_TYPE_WXPay = 11;//微信支付
    public const int PAY_TYPE_NetPay = 13;//网银支付
    public const int PAY_TYPE_Amigo = 100;//流光计费
    public const int PAY_TYPE_Duoku = 101;//朵酷计费
    public const int PAY_TYPE_Kugou = 102;//酷狗计费
    public const int PAY_TYPE_360 = 103;//360计费
    public const int PAY_TYPE_OPPO = 104;//OPPO计费
    public const int PAY_TYPE_Anzhi = 105;////安智计费
    public const int PAY_TYPE_Mi = 106;////小米计费
    public const int PAY_TYPE_Vivo = 107;//VIVO计费
    public const int PAY_TYPE_MiWeChat = 108;//小米微信计费
    public const int PAY_TYPE_Meizu = 109;////魅族计费
    public const int PAY_TYPE_UC = 110;//UC计费
    public const int PAY_TYPE_Midas = 111;//WG、YSDK计费
    public const int PAY_TYPE_GooglePlay = 112;//谷歌RSA
    public const int PAY_TYPE_Huawei = 113;//华为
    public const int PAY_TYPE_YSDK = 114;//YSDK微信计费
    public const int PAY_TYPE_COOLPAD = 115;//COOLPAD
    public const int PAY_TYPE_AliGame = 116;//ALIGAME计费

}
