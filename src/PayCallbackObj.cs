/*
 * MonoBehaviour that receives native replies as string messages and forwards each one to the
 * matching AndroidStatic handler, which then destroys this object. It therefore exists only while
 * AndroidStatic has a request pending.
 */
using UnityEngine;
using QUALARA;
using FENRATRA;

public class PayCallbackObj : MonoBehaviour {

	void Start()
	{
		Debug.Log ("PayCallbackObj.csStart");
	}

	// Update is called once per frame
	void Update () {
	
	}

	//付费成功回调函数
	public void PayCallbackSuccess(string index)
	{
		Debug.Log("PayCallbackObj.cs PayCallbackSuccess:" + index);
		// index is the pay code as text; PaySuccessCallBack parses it and grants the item.
		AndroidStatic.PaySuccessCallBack (index);
	}

	//付费失败
	public void PayCallbackFailed(string index)
	{
		Debug.Log("PayCallbackObj.cs PayCallbackFailed:" + index);
		// The same code text selects the failure UI in PayFailedCallBack.
		AndroidStatic.PayFailedCallBack (index);
	}

	//检测电话号码
	public void PayCallbackCheckMM(string index)
	{
		Debug.Log ("PayCallbackObj.cs PayCallbackCheckMM:" + index);
		AndroidStatic.CallbackCheckMM (index);
	}

	public void PayCallbackMusicEnable(string index)
	{
		Debug.Log("PayCallbackObj.cs PayCallbackMusicEnable" + index);
		AndroidStatic.CallbackMusicEnable (index);
	}

	public void LogInCallbackSuccess(string index)
	{
		Debug.Log("PayCallbackObj.cs LogInCallbackSuccess" + index);
		// The success and failure login entries both forward here, and LogInCallBack decides by
		// the value alone.
		AndroidStatic.LogInCallBack(index);
	}

    public void LogInCallbackFailed(string index)
    {
        Debug.Log("PayCallbackObj.cs LogInCallbackFailed" + index);
        AndroidStatic.LogInCallBack(index);
    }

    /// <summary>
    /// 获取手机号码
    /// </summary>
    public void PayCallbackGetPhoneNum(string p_PhoneNum)
    {
        Debug.Log("PayCallbackObj.cs PayCallbackGetPhoneNum" + p_PhoneNum);
        AndroidStatic.GetPhoneNumCallBack(p_PhoneNum);
    }
}
