/*
 * Holds the string constants used as analytics event ids, parameter keys and parameter values for
 * MD.AddMd. Being const, each value is compiled into the code that references it, so changing one
 * takes effect only once that code is recompiled.
 */
using UnityEngine;

public class MDData 
{
    //登录部分
    public const string Event_lik_wx_enter = "lik_wx_enter"; //微信进入
    /// <summary>
    /// LoadManager passes these same two strings to MD.AddMd as literals, so renaming a value here
    /// does not change what it sends.
    /// </summary>
    public const string Event_lik_wx_sign = "lik_wx_sign"; //微信登录
    public const string Event_lik_wx_success = "lik_wx_success"; //微信登录成功
    public const string Event_lik_wx_finish = "lik_wx_finish"; //微信账号绑定完成

    //新手引导
    public const string Event_lead_play1_show = "lead_play1_show"; //第一步
    /// <summary>
    /// Each guide step has a show and a click id, built as lead_play plus the step number.
    /// </summary>
    public const string Event_lead_play1_click = "lead_play1_click";
    public const string Event_lead_play2_show = "lead_play2_show"; //第二步
    public const string Event_lead_play2_click = "lead_play2_click";
    public const string Event_lead_play3_show = "lead_play3_show"; //第三步
    public const string Event_lead_play3_click = "lead_play3_click";
    /// <summary>
    /// The value uses a hyphen, "3-1", while the identifier must use an underscore.
    /// </summary>
    public const string Event_lead_play3_1_show = "lead_play3-1_show"; //第3-1步
    public const string Event_lead_play3_1_click = "lead_play3-1_click";
    public const string Event_lead_play4_show = "lead_play4_show"; //第四步
    public const string Event_lead_play4_click = "lead_play4_click";
    /// <summary>
    /// Step five lists click before show; the order of const declarations has no effect.
    /// </summary>
    public const string Event_lead_play5_click = "lead_play5_click"; //第五步 
    public const string Event_lead_play5_show = "lead_play5_show";
    public const string Event_lead_play6_show = "lead_play6_show"; //第六步
    public const string Event_lead_play6_click = "lead_play6_click";
    public const string Event_lead_play7_show = "lead_play7_show"; //第七步
    public const string Event_lead_play7_click = "lead_play7_click";
    public const string Event_lead_play8_show = "lead_play8_show"; //第八步
    public const string Event_lead_play8_click = "lead_play8_click";
    public const string Event_lead_play9_show = "lead_play9_show"; //第九步
    public const string Event_lead_play9_click = "lead_play9_click";
    public const string Event_lead_play10_show = "lead_play10_show"; //第十步
    public const string Event_lead_play10_click = "lead_play10_click";
    public const string Event_lead_play11_show = "lead_play11_show"; //第11步
    public const string Event_lead_play11_click = "lead_play11_click";
    public const string Event_lead_play12_show = "lead_play12_show"; //第12步
    public const string Event_lead_play12_click = "lead_play12_click";
    public const string Event_lead_play13_show = "lead_play13_show"; //第13步
    public const string Event_lead_play13_click = "lead_play13_click";

    //闯关过程
    public const string Event_level_enter = "level_enter"; //闯关进入
    public const string Event_level_success = "level_success"; //闯关成功
    public const string Event_level_fail = "level_fail"; //闯关失败

    /// <summary>
    /// Key_ entries are parameter names for the level and PK events rather than event ids.
    /// </summary>
    public const string Key_level_id = "level_id";
    public const string Key_time1_id = "time1_id";
    public const string Key_time2_id = "time2_id";
    public const string Key_time3_id = "time3_id";
    public const string Key_type_id = "type_id";

    //PK过程
    public const string Event_self_pk_enter = "self_pk_enter"; //对战进入
    public const string Event_self_pk_success = "self_pk_success"; //对战成功
    public const string Key_type_0_id = "type_0_id";
    public const string Key_type_1_id = "type_1_id";
    public const string Key_type_2_id = "type_2_id";

    public const string Event_self_level_props = "self_level_props"; //【道具】闯关道具
    public const string Event_self_pk_props = "self_pk_props"; //【道具】PK道具
  

    //日常任务模块
    public const string Event_self_daily_click = "self_daily_click"; //日常_点击
    public const string Event_self_daily_refresh = "self_daily_refresh"; //日常刷新任务

    /// <summary>
    /// These have no Event_ or Key_ prefix; each value is a screen area and a label joined by an
    /// underscore.
    /// </summary>
    public const string fudai = "顶部_幸运福袋";
    public const string zhaocaimao = "顶部_招财猫";
    public const string shezhi = "顶部_设置";

    public const string duizhan = "中部_开始对战";
    public const string tixian = "中部_现金提现";
    public const string jiangli = "中部_排位奖励";
    public const string jilu = "中部_对战记录";
    public const string shuoming = "中部_玩法说明";

    public const string huanwuqi = "底部_换武器";
    public const string baoxiang = "底部_宝箱";

    //红包系统
    public const string Event_self_luck_tickets = "self_luck_tickets"; //【奖励】幸运福袋
    public const string Event_self_level_tickets = "self_level_tickets"; //【奖励】层层红包
    public const string Event_self_daily_tickets = "self_daily_tickets"; //【奖励】日常红包
    public const string Event_self_money_tickets = "self_money_tickets"; //【奖励】现金

    //皮肤模块
    public const string Event_self_model_click = "self_model_click";


    //玩家返回首页的情况
    public const string Event_self_lik_enter_click_home = "self_lik_enter_click_home";


    /// <summary>
    /// Identifiers may hold non-ASCII letters in C#; the one for 底部_皮肤 has no underscore after
    /// Value, so references must use that exact spelling.
    /// </summary>
    public const string Value_闯关界面_提现 = "闯关界面_提现";
    public const string Value_底部_任务 = "底部_任务";
    public const string Value_底部_提现 = "底部_提现";
    public const string Value_底部_游戏 = "底部_游戏";
    public const string Value底部_皮肤 = "底部_皮肤";
    public const string Value_底部_闯关 = "底部_闯关";

    /// <summary>
    /// Stands apart from the reward ids above, which end in _tickets.
    /// </summary>
    public const string Event_self_money = "self_money";
}
