using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Method names must match the names the native side calls back with, since Unity messages find
/// receivers by name. Renaming one silently drops its callback.
/// </summary>
public class zplayShareUnityPluginCallback : MonoBehaviour
{
    /// <summary>
    /// Init results go here; link and share results go to show_callback, each new one overwriting
    /// the last.
    /// </summary>
    public Text show_InitCallback;
	public Text show_callback;

	//获取 init 接口的 OnSuccess 回调数据信息
	public void share_initSuccess (string message)
	{
		this.show_InitCallback.text = "share_initSuccess:" + message;
	}
	//获取 init 接口的 OnFail 回调数据信息
	public void share_initFail (string errorMsg)
	{
		this.show_InitCallback.text = "share_initFail:" + errorMsg;
	}

	//获取 getShareLink 接口的 OnSuccess 回调数据信息
	public void getsharelink_onSuccess (string data)
	{
		this.show_callback.text = "getsharelink_onSuccess:" + data;
	}
	//获取 getShareLink 接口的 OnFail 回调数据信息
	public void getsharelink_onFail (string errmsg)
	{
		this.show_callback.text = "getsharelink_onFail:" + errmsg;
	}

	//获取分享执行之后 OnSuccess 回调数据
	public void doShare_onSuccess (string shareType){
		this.show_callback.text = "doShare_onSuccess:" + shareType;
	}

	//获取分享执行之后 OnFail 回调数据
	public void doShare_onFail(string errmsg){
		this.show_callback.text = "doShare_onFail:" + errmsg;
	}

	//获取分享执行之后 OnCancel 回调数据
	public void doShare_onCancel(string data){
		this.show_callback.text = "doShare_onCancel:";
	}
}
