using Obdatec.Extend;

public abstract class HongbaoResponse<TR> where TR : HongbaoRequest
{

    public int error = 0;
    public string errmsg = "";
    public string msg = "";

    protected const string resMd5Key = "<response-sign-key>";

    public abstract bool isSignValid(TR req);
}
