/*
 * Reveals a UI Text's content one character at a time. OnStart rereads the text and records its
 * newline positions; Update then calls OnStartWriter, which shows the first charsPerSecond*timer
 * characters and adds a speed factor times the frame step to timer. Click or Return, holding
 * LeftControl, and auto mode each set the speed, and every newline drops it to a tenth of normal.
 * Running past the text lands in the catch, which shows the full text and schedules OnFinish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

// 使用方法
	//  1 UI.text
	//	2 AddComponent menu with "TypeWriterEffect"
	// 使用uGUI内建的TEXT组来逐字显示剧本文字
[RequireComponent(typeof(Text))]
[AddComponentMenu("TypeWriter Effect")]
public class TypeWriterEffect : MonoBehaviour {
	public UnityEvent myEvent;

	float charsPerSecond = 1.0f;
	float timeFactorNormal = 15f;
	float timeFactorPressCtrl=60f;
	float timeFactorOnClick = 80f;
	float timeFactorAuto = 15f;
	float pressCD = 0.1f;
	float showCD = 0.30f;

	bool isActive = false;
	bool isTyping = false;
	bool autoMode = false;
	float timer;
	float timeFactor;
	float pressCDTime;

	string words="";

	Text mText;


	//记录enter出现的位置，用于调整输出速度
	List<int> keyEnterIdx=new List<int>();
	int enterIdx=0;


	private Transform dataBase;
	private Transform uiArrowForDial;
	
	void Start () {
		dataBase = GameObject.FindWithTag ("DataBase").transform;
		uiArrowForDial = GameObject.FindWithTag ("UIArrowForDial").transform;
		timeFactorNormal = dataBase.GetComponent<SysSettingLink> ().GetSysInfoByName ("SliderTextNormal");
		timeFactorAuto = dataBase.GetComponent<SysSettingLink> ().GetSysInfoByName ("SliderTextAuto");
		timeFactor = timeFactorNormal;
		if (myEvent == null) {
			myEvent = new UnityEvent ();
		}

		//读取文字后立刻清空文字
		words = this.GetComponent<Text> ().text;
		this.GetComponent<Text>().text = string.Empty;
		timer = 0.0f;
		isActive = true;
		mText = GetComponent<Text> ();
	}

	//重新加载文本，并且解析其中的换行符号
	void ReloadText(){
		words = this.GetComponent<Text> ().text;
		mText = GetComponent<Text> ();

		//将enter的位置记录下来
		keyEnterIdx.Clear();
		enterIdx = 0;
		int tempIdx = 0;
		int tempCnt=0;
		// Each pass finds the next newline from tempIdx and resumes one past it; for the text a,
		// b, newline, c, d, newline it records 2 and 5.
		while (words.IndexOf('\n',tempIdx)!=-1) {
			keyEnterIdx.Add(words.IndexOf('\n',tempIdx));
			tempIdx = keyEnterIdx[tempCnt]+1;
			tempCnt++;
			//计数为备用安全栓
			if(tempIdx>words.Length){
				break;
			}
		}
	}
	
	//Public方法
	public void OnStart(){

		// ReloadText reads from the Text component, so the new text must be placed there before
		// OnStart is called.
		ReloadText ();
		isActive = true;
		isTyping = true;
	}
	

	//OnStartWriter 文字输出核心方法
	private void OnStartWriter(){
		if ( isActive &&  isTyping) {
			try{
				// charsPerSecond is 1, so timer counts shown characters: a timer of 7.6 shows 7.
				mText.text = words.Substring (0, (int)(charsPerSecond * timer));
				//控制下方文本框角标的显示
				uiArrowForDial.GetComponent<Image>().CrossFadeAlpha(0.0f,0.1f,false);
				//若为打字最后一个字符，则将输出速度置于最小值
				if(((int)(charsPerSecond * timer)-1)>0){
					if(words[((int)(charsPerSecond * timer)-1)]=='\n'){
						timeFactor= timeFactorNormal/10f;
						pressCDTime=0.0f;
						//控制下方文本框角标的显示
						uiArrowForDial.GetComponent<Image>().CrossFadeAlpha(1.0f,0.1f,false);
				  	}else{
						// A speed within 0.1 of the click, Ctrl or auto factor is kept, so a boost
						// lasts until the next newline; any other value, such as the tenth speed
						// after a newline, goes back to normal.
						if(Mathf.Abs(timeFactor-timeFactorOnClick)<0.1f||Mathf.Abs(timeFactor-timeFactorPressCtrl)<0.1f||Mathf.Abs(timeFactor-timeFactorAuto)<0.1f ){

						}else{
							//当不处于上述情况下，保持正常字速不变
							timeFactor=timeFactorNormal;
						}
					}
				}

				//判定鼠标点击事件，促进输出剧本文字
				if(Input.GetMouseButtonDown(0)|| Input.GetKeyDown(KeyCode.Return) ){
					// A newline zeroes pressCDTime, so a click in the next 0.1 s is ignored.
					if(pressCDTime>pressCD){
						//将倍速调至极限
						timeFactor=timeFactorOnClick;
						pressCDTime=0.0f;
					}

				}

				//判定长按Ctrl事件，促进输出剧本文字

				if(Input.GetKey(KeyCode.LeftControl) ){
					timeFactor=timeFactorPressCtrl;
					pressCDTime=0.0f;
				}


				//判定自动模式，自动输出剧本文字
				if(autoMode){
					// Auto mode checks the next character to show and sets its own speed, using a
					// fifth of it before a newline; because it comes last, it overrides click and
					// Ctrl.
					if( words[((int)(charsPerSecond * timer))] == '\n'){
						timeFactor=timeFactorAuto/5f;
						pressCDTime=0.0f;
					}else{
						timeFactor=timeFactorAuto;
						pressCDTime=0.0f;
					}
				}




				//总之，很绕，当前输出速度与是否点击以及点击逻辑有关


				timer += timeFactor*Time.deltaTime;
				pressCDTime+=Time.deltaTime;
				//如果触及到‘\n’即换行符号，则将当前的timer更新到对应位置
				// Past the last newline the text's last character is the stop; reaching it runs
				// keyEnterIdx out, and that exception ends typing as Substring's does.
				if(((int)(charsPerSecond * timer)-1)>=(enterIdx<keyEnterIdx.Count ? keyEnterIdx[enterIdx] : words.Length-1) ){
					// A newline at index 5 sets timer to 6, so that newline is the last shown
					// character, and enterIdx moves on to the next one.
					timer=(keyEnterIdx[enterIdx]+1)/charsPerSecond;
					enterIdx++;
				}
			}
			catch(System.Exception){
				// isActive stays true until OnFinish runs showCD seconds later, so isEnable still
				// reports true during that delay.
				this.Invoke ("OnFinish",showCD);
				//控制下方文本框角标的显示
				uiArrowForDial.GetComponent<Image>().CrossFadeAlpha(1.0f,0.1f,false);
				this.GetComponent<Text>().text  = this.words;
	        	isTyping = false;
	        }

		}
	}

	
	/// <summary>
	/// Rereads both speed settings so that changes made while typing apply to the next text, then
	/// clears isActive and timer before raising myEvent.
	/// </summary>
	private void OnFinish(){

		//检查速度是否有变
		timeFactorNormal = dataBase.GetComponent<SysSettingLink> ().GetSysInfoByName ("SliderTextNormal");
		timeFactorAuto = dataBase.GetComponent<SysSettingLink> ().GetSysInfoByName ("SliderTextAuto");


		isActive = false;
		timer = 0.0f;
		timeFactor = timeFactorNormal;
		//it will result an exception when the message is empty
		try{
			myEvent.Invoke();
		}catch(System.Exception){
			Debug.Log("问题");
		}
	}
	
	//外部函数，判定文字输出是否结束
	public bool isEnable(){
		return isActive;
	}

	//外部函数，切换文字输出是否为自动状态
	public void AutoModeEnable(bool setEnable){
		autoMode=setEnable;
	}

	//获取字速，暂时没有在uGUI中应用
	public float TypeSpeed(){
		return timeFactor;
	}


	void Update () {		
		this.OnStartWriter();
	}
}
