/*
 * Logs promotion platform outcomes to the Unity console by attaching handlers to the promo
 * manager's static events while this component is enabled. The manager raises an event when its
 * matching public method is called, and each attached handler then writes a fixed message.
 */
using UnityEngine;


	public class ZplayPromoEventListener : MonoBehaviour
	{
		void Start()
		{

		}

		void Update()
		{

		}

		/// <summary>
		/// Subscribing here and unsubscribing in OnDisable keeps a disabled listener from being
		/// held and called by the static events, and keeps re-enabling from adding a second copy of
		/// each handler.
		/// </summary>
		void OnEnable()
		{
			ZplayPromoManager.pushInitSuccessEvent += pushInitSuccessEvent;
			ZplayPromoManager.pushShowSuccessEvent += pushShowSuccessEvent;
			ZplayPromoManager.getAwardSuccessEvent += getAwardSuccessEvent;
			ZplayPromoManager.getTaskListSuccessEvent += getTaskListSuccessEvent;
			ZplayPromoManager.ZplayPromoFailedEvent += ZplayPromoFailedEvent;
		}

		void OnDisable()
		{
			// Remove all event handlers
			ZplayPromoManager.pushInitSuccessEvent -= pushInitSuccessEvent;
			ZplayPromoManager.pushShowSuccessEvent -= pushShowSuccessEvent;
			ZplayPromoManager.getTaskListSuccessEvent -= getTaskListSuccessEvent;
			ZplayPromoManager.getAwardSuccessEvent -= getAwardSuccessEvent;
			ZplayPromoManager.ZplayPromoFailedEvent -= ZplayPromoFailedEvent;
		}

		public void pushInitSuccessEvent()
		{
			Debug.Log("push plat init success");
		}

		public void pushShowSuccessEvent()
		{
			Debug.Log("push plat show success");
		}

		public void getAwardSuccessEvent(string data)
		{
			Debug.Log ("get award success");
		}

		public void getTaskListSuccessEvent(string data)
		{
			Debug.Log("push plat TaskList success");
		}

		public void getTaskFinishReportSuccessEvent(string data)
		{
			Debug.Log("TaskList report success");
		}

		public void ZplayPromoFailedEvent(string error)
		{
			Debug.Log("zplay failed");
			Debug.Log(error);
		}
}
