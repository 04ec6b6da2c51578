/*
 * Forwards calls to native functions bound with DllImport of __Internal, which resolves them from
 * code linked into the player itself rather than from a separate library. Each public method
 * passes its arguments through unchanged and returns nothing.
 */
using UnityEngine;
using System.Runtime.InteropServices;

	public class ZplayPromoUnity
	{
		/// <summary>
		/// Extern declarations; calling one throws if no native symbol with that name is linked.
		/// </summary>
		[DllImport("__Internal")]
		private static extern void _initWithAppkey(string appkey, string appsecret, string chanelID, bool flag);

		[DllImport("__Internal")]
		private static extern void _showPushPlatWithShowType();

		[DllImport("__Internal")]
		private static extern void _getAward();

		[DllImport("__Internal")]
		private static extern void _getTaskList();

		[DllImport("__Internal")]
		private static extern void _commitTaskWithEventID(string eventID);

		/*  插件接口  */
		public static void initWithAppkey(string appkey, string appsecret, string chanelID, bool flag)
		{
			_initWithAppkey(appkey, appsecret, chanelID, flag);
		}

		public static void showPushPlatWithShowType()
		{
			_showPushPlatWithShowType();
		}
	
		public static void getTaskList()
		{
			_getTaskList();
		}

		public static void getAward()
		{
			_getAward();
		}

		/*  插件接口  */

		public static void commitTaskWithEventID(string eventID)
		{
			_commitTaskWithEventID(eventID);
		}

	
		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}
	}
