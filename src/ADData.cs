public class ADData
{
    //通关游戏视频
    public const string level_win_mfzs = "level_win_mfzs";
    //签到视频
    public const string sign_mfzs = "sign_mfzs";
    //复活视频
    public const string revive_video = "revive_video";
    //皮肤解锁视频
    public const string skin_mfzs = "skin_mfzs";
    //提现-跑量小视频
    public const string tx_mfzs = "tx_mfzs";
    //进游戏
    public const string game_in = "game_in";
    //游戏失败
    public const string level_fail = "level_fail";
    //课间视频
    //闯关成功
    public const string level_win = "level_win";
    //加载页面
    public const string load_msg = "load_msg";


    //banner广告
    public const string Banner = "banner";

    //互推广告
    public const string Hutui = "Hutui";

    //宝箱
    public const string box_mfzs = "box_mfzs";

    //额外飞镖
    public const string extra_mfzs = "extra_mfzs";

    //鼓励鼠标
    public const string fast_mfzs = "fast_mfzs";

    //增加能量
    public const string add_energy_mfzs = "add_energy_mfzs";

    //每日签到
    public const string dj_mfzs = "dj_mfzs";

    //道具到达上限
    public const string item_mfzs = "item_mfzs";

    //主页面领取
    public const string gift_mfzs = "gift_mfzs";

    //红包福利界面
    public const string mission_mfzs = "mission_mfzs";

    /// <summary>
    /// 关卡退出时播放
    /// </summary>
    public const string level_out = "level_out";
}
