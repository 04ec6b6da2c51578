/*
 * Relays promotion platform results to C# subscribers: each public method raises its matching
 * static event, passing the string payload along when there is one. Awake renames the GameObject
 * to the class name so the object is found under that name, and Start stores this instance in the
 * static field.
 */
using System;
using UnityEngine;


	public class ZplayPromoManager : MonoBehaviour
	{

		public static ZplayPromoManager init;

		public static event Action pushInitSuccessEvent;
		public static event Action pushShowSuccessEvent;
		public static event Action<string> getAwardSuccessEvent;
		public static event Action<string> getTaskListSuccessEvent;
		public static event Action<string> ZplayPromoFailedEvent;

		void Start()
		{
			init = this;
		}

		void Update()
		{

		}

		void Awake()
		{
			gameObject.name = GetType().ToString();
		}

		// 推送平台初始化成功
		public void pushInitSuccess()
		{
			// The null check skips raising when nothing is subscribed, because invoking a null
			// delegate throws.
			if (pushInitSuccessEvent != null) {
				pushInitSuccessEvent();
			}
		}

		// 推送平台展示成功
		public void pushShowSuccess()
		{
			if (pushShowSuccessEvent != null) {
				pushShowSuccessEvent();
			}
		}

		// 领取任务奖励
		public void getAwardSuccess(string data)
		{
			if (getAwardSuccessEvent != null) {
				getAwardSuccessEvent(data);
			}
		}

		// 获取任务列表
		public void getTaskListSuccess(string data)
		{
			if (getTaskListSuccessEvent != null) {
				getTaskListSuccessEvent(data);
			}
		}

		// 失败
		public void ZplayPromoFailed(string error)
		{
			if (ZplayPromoFailedEvent != null) {
				ZplayPromoFailedEvent(error);
			}
		}
	}
