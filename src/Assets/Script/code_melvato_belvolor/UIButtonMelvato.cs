/*
 * Extends the UI button with hover callbacks, a callback on a chosen frame, a per-pixel alpha hit
 * test, and frame-code animation. A play method picks Index_Anim_Code: -1 means the default
 * sequence built in Start from every frame, and any other value is an entry of AnimasiAnimCode.
 * The play method then registers the button with CodeAnimPump. StepAnimCode turns elapsed time
 * into frame steps, and PlayAnimCodeFrame advances, loops or stops the active sequence. StopAnim
 * unregisters the button and fires one completion callback. OnInput tracks hover and lets a click
 * through only on texels whose alpha meets the pointOnSprite threshold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//______________________________ UIButtonMelvato __________________
public class UIButtonMelvato : UIButton, IFrameAnimatable, IObjMelvato {
	/// <summary>
	/// Last hover state reported, so overDel and outDel fire once per transition instead of on
	/// every input event.
	/// </summary>
	protected MouseEvent mouseEvt;
	protected MelvatoDelegate overDel;
	protected MelvatoDelegate outDel;
	protected MelvatoDelegate tFrameDel;
	/// <summary>
	/// Frame number that triggers tFrameDel; -1 means none.
	/// </summary>
	protected int targetFrameEvent;
	protected AnimCompleteDelegateMelvato animCompleteDelegateMelvato;
	protected int animCompleteDelegateData;
	protected ValueChangedDelegateMelvato valueChangedDelegateMelvato;
	protected int valueChangedDelegateData;
	protected IFrameAnimatable f_prev;
	protected IFrameAnimatable f_next;
	protected UVAnimation curAnimCp;
	public bool checkOnPauseMode;
	protected bool lockInput;
	/// <summary>
	/// Alpha threshold out of 255 for pixel hit testing; 0 or below skips the test. Example: 10
	/// gives 10/255, about 0.039. OnInput caps it at 255.
	/// </summary>
	public int pointOnSprite = 10;
	public bool DefaultAnimLoop;
	public float DefaultAnimDelay = 0.1f;
	public bool AutoplayControlAnimOnStart;

	protected int setDefaultFrame;
	public List<AnimCodeCls> AnimasiAnimCode = new List<AnimCodeCls>();
	[HideInInspector]
	public List<string>AnimCodeMirror = new List<string>();
	[HideInInspector]
	public int Index_Anim_Code;
	[HideInInspector]
	public float Timing_Anim_Code;
	protected float AdvFrameTime;
	protected bool reverseAnimCode;
	[HideInInspector]
	public string LastAnimCodePlayed = string.Empty;
	protected float alphaIgnore;
	/// <summary>
	/// Cleared while CheckPoint dispatches a click and set again afterwards; OnInput only runs the
	/// hover test while it is true.
	/// </summary>
	protected bool bolehCekOver = true;
	protected int lastIdxAnimation = -1;
	protected int lastIdxFrame = -1;
	protected Vector2 checkPos;
	protected Color pixelResult;
	protected int lastFrame;
	protected int lastMaxFrame;
	protected bool isGotoAndPlayThenStop;
	protected bool isGotoAndPlayThenLoop;
	/// <summary>
	/// endOfFrame and startOfFrame are indices into the default sequence, used by
	/// gotoAndPlayThenStop and gotoAndPlayThenLoop.
	/// </summary>
	protected int endOfFrame;
	protected int startOfFrame;
	protected int animCodeLength;
	protected int[] tmpArrAnim;

	protected DefaultAnimCodeCls AnimationDefault = new DefaultAnimCodeCls();
	protected bool bolehPlayAnimasiAnimCode;
	protected string currentLabel;
	protected int animCodeMaxIdx;
	protected int animDefaultMaxIdx;
	protected bool isMouseOver;
	public bool isChangedAnimCode;

	public void SetValueChangedDelegateMelvato(ValueChangedDelegateMelvato del, int data){
		this.valueChangedDelegateMelvato = del;
		this.valueChangedDelegateData = data;
	}

	public void RemoveValueChangedDelegateMelvato(){
		this.valueChangedDelegateData = -1;
		this.valueChangedDelegateMelvato = null;
	}

	public void SetAnimCompleteDelegateMelvato(AnimCompleteDelegateMelvato del, int data){
		this.animCompleteDelegateMelvato = del;
		this.animCompleteDelegateData = data;
	}
	
	public void addEventListener(MouseEvent evt, MelvatoDelegate del) {
		if (evt == MouseEvent.MOUSEOVER) {
			this.overDel = del;
		}
		else if (evt == MouseEvent.MOUSEOUT) {
			this.outDel = del;
		}
	}
	
	public void addFrameEventListener(int targetFrame, MelvatoDelegate del) {
		if (targetFrame != -1) {
			this.tFrameDel = del;
			this.targetFrameEvent = targetFrame;
		}
	}
	
	public void removeEventListener(MouseEvent evt) {
		if (evt == MouseEvent.MOUSEOVER) {
			this.overDel = null;
		}
		else if (evt == MouseEvent.MOUSEOUT) {
			this.outDel = null;
		}
	}
	
	public void removeFrameEventListener() {
		this.tFrameDel = null;
		this.targetFrameEvent = -1;
	}

	/// <summary>
	/// Example: delay 0.1 and 0.25 s collected gives 2.5, so two frames step and 0.05 s carries
	/// over. A delay of 0 is replaced by 0.1 for good. Both branches return false.
	/// </summary>
	public bool StepAnimCode (float time){
		if(this == null){
			return false;
		}
		this.Timing_Anim_Code += time;
		if(this.Index_Anim_Code != -1){
			if (this.AnimasiAnimCode[this.Index_Anim_Code].delay ==0){//kalo zero(tidak di set)
				this.AnimasiAnimCode[this.Index_Anim_Code].delay = 0.1f;
			}
			this.AdvFrameTime = this.Timing_Anim_Code/this.AnimasiAnimCode[this.Index_Anim_Code].delay;
			while (this.AdvFrameTime >= 1) {
				this.AdvFrameTime--;
				this.Timing_Anim_Code -= this.AnimasiAnimCode[this.Index_Anim_Code].delay;
				this.PlayAnimCodeFrame(this.Index_Anim_Code);
			}
		}else{
			if (this.AnimationDefault.delay ==0){//kalo zero(tidak di set)
				this.AnimationDefault.delay = 0.1f;
			}
			this.AdvFrameTime = this.Timing_Anim_Code/this.AnimationDefault.delay;
			while (this.AdvFrameTime >= 1) {
				this.AdvFrameTime--;
				this.Timing_Anim_Code -= this.AnimationDefault.delay;
				// Index_Anim_Code is -1 in this branch, so PlayAnimCodeFrame takes its default
				// path.
				this.PlayAnimCodeFrame(this.Index_Anim_Code);
			}
		}
		return false;
	}


	/// <summary>
	/// Shows the current frame, fires the frame callback on a match, then moves the index and
	/// handles the end of the sequence.
	/// </summary>
	void PlayAnimCodeFrame(int indexAnimasi) {
		if (indexAnimasi == -1) {
			this.currentLabel = "DefaultAnim";
			if(bolehPlayAnimasiAnimCode){
					// animCode positions are one-based, hence nowIdx + 1.
					this.SetCurFrame(System.Convert.ToInt32(ButtonMelvatoSupport.GetItemPos(AnimationDefault.animCode,AnimationDefault.nowIdx +1)));
					this.AnimationDefault.nowFrame = System.Convert.ToInt32(ButtonMelvatoSupport.GetItemPos(AnimationDefault.animCode,AnimationDefault.nowIdx +1));
					if (this.tFrameDel != null && this.targetFrameEvent == this.AnimationDefault.nowFrame) {
						this.tFrameDel(this);						
					}
					this.lastFrame = this.AnimationDefault.nowFrame;
					this.AnimationDefault.nowIdx ++;
				
				// Stop once the index passes endOfFrame. Example: start 2, end 5 plays indices 2
				// to 5, and the step to 6 stops.
				if(this.isGotoAndPlayThenStop && this.AnimationDefault.nowIdx > this.endOfFrame){
					this.StopAnim();
					this.isGotoAndPlayThenStop = false;
				}
				// The loop variant jumps back to startOfFrame instead of stopping.
				if(this.isGotoAndPlayThenLoop && this.AnimationDefault.nowIdx > this.endOfFrame){
					this.AnimationDefault.nowIdx= this.startOfFrame;
				}

				if (!this.AnimationDefault.loop) {
						// Reaching the item count stops a one-shot run; a looping run wraps to 0.
						// With 4 frames, showing index 3 moves to 4, which equals the count.
						if (this.AnimationDefault.nowIdx == ButtonMelvatoSupport.GetItemCount(AnimationDefault.animCode)) {							
							this.StopAnim();
						}										
					} else {
						if (this.AnimationDefault.nowIdx == ButtonMelvatoSupport.GetItemCount(AnimationDefault.animCode)) {							
							this.AnimationDefault.nowIdx = 0;
						}
						
			}
			}
		} else {
			this.currentLabel = AnimasiAnimCode[indexAnimasi].name;
			if(bolehPlayAnimasiAnimCode){
					// animCodeExecute holds one-based frame numbers, so an entry of 5 shows frame
					// 4.
					this.AnimasiAnimCode[indexAnimasi].nowFrame = this.AnimasiAnimCode[indexAnimasi].animCodeExecute[this.AnimasiAnimCode[indexAnimasi].nowIdx] -1;			
					// A frame at or beyond the frame count is not shown, but it still fires the
					// frame callback and advances the index.
					if(this.AnimasiAnimCode[indexAnimasi].nowFrame < this.getMaxFrame()){
						this.SetCurFrame(this.AnimasiAnimCode[indexAnimasi].nowFrame);
					}
					if (this.tFrameDel != null && this.targetFrameEvent == this.AnimasiAnimCode[indexAnimasi].nowFrame) {
						this.tFrameDel(this);						
					}
					this.lastFrame = this.AnimasiAnimCode[Index_Anim_Code].nowFrame;
					// Forward play ends or wraps at Count; reverse play ends or wraps at -1,
					// wrapping to Count - 1.
					if(!reverseAnimCode){
						this.AnimasiAnimCode[indexAnimasi].nowIdx ++;
					}else{
						this.AnimasiAnimCode[indexAnimasi].nowIdx --;
					}
					if (!this.AnimasiAnimCode[indexAnimasi].loop) {
						if(!reverseAnimCode){
							if (this.AnimasiAnimCode[indexAnimasi].nowIdx == this.AnimasiAnimCode[indexAnimasi].animCodeExecute.Count) {							
								this.StopAnim();	
							}
						}else{
							if (this.AnimasiAnimCode[indexAnimasi].nowIdx == -1) {							
								this.StopAnim();
							}									
						}
					} else {
						if(!reverseAnimCode){
							if (this.AnimasiAnimCode[indexAnimasi].nowIdx == this.AnimasiAnimCode[indexAnimasi].animCodeExecute.Count) {							
								this.AnimasiAnimCode[indexAnimasi].nowIdx = 0;
							}
						}else{
							if (this.AnimasiAnimCode[indexAnimasi].nowIdx == -1) {							
									this.AnimasiAnimCode[indexAnimasi].nowIdx = this.AnimasiAnimCode[indexAnimasi].animCodeExecute.Count -1;
							}
						}								
					}
			}
		}
	}

	public IFrameAnimatable prev_IFA {
		get{
			return this.f_prev;
		}
		set{
			this.f_prev =  value;
		}
	}
	
	public IFrameAnimatable next_IFA {
		get {
			return this.f_next;
		}
		set{
			this.f_next = value;
		}
	}


	public override void OnDestroy(){
		this.removeFromAnimCodeList();
		base.OnDestroy();
	}
	
	public override bool controlIsEnabled{
		get {
			return this.m_controlIsEnabled;
		}
		set {	
			// Keeps the old value so that only a change from disabled to enabled resets the state
			// to NORMAL and stops the base animation; re-enabling an enabled button does nothing.
			bool isChgFromD2E = this.m_controlIsEnabled;
			this.m_controlIsEnabled = value;
			if (!value) {
				this.SetControlState (CONTROL_STATE.DISABLED);
			}else if (!isChgFromD2E ) {
				this.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				base.StopAnim();				
			}
		}
	}

	[AddComponentMenu("Component/MelvatoComponents/ButtonMelvato")]
	public override void Start ()
	{
		base.Start();
		base.StopAnim();
		if(Application.isPlaying){
			AnimationDefault.name = "DefaultAnim";
			// The default sequence is built by CreateSequensialNumber from 0 to the last frame and
			// plays at DefaultAnimDelay.
			AnimationDefault.animCode = ButtonMelvatoSupport.CreateSequensialNumber(0,getMaxFrame()-1);
			animDefaultMaxIdx = ButtonMelvatoSupport.GetItemCount(AnimationDefault.animCode);
			AnimationDefault.nowIdx = 0;
			AnimationDefault.loop = this.DefaultAnimLoop;
			AnimationDefault.delay = DefaultAnimDelay;
			// Stops first so autoplay starts from index 0 with a fresh registration.
			if(AutoplayControlAnimOnStart){
				this.StopAnim();
				this.PlayAnim();
			}
		}
		this.isChangedAnimCode = true;
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		// On enable, input is unlocked and all animation state is dropped, so a re-enabled button
		// does not resume a previous animation.
		if(Application.isPlaying){
			this.lockInput = false;
			if (this.animating) {
				base.StopAnim();
			}
			this.animating = false;
			this.bolehPlayAnimasiAnimCode = false;
			this.removeFromAnimCodeList();
		}		
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		if(Application.isPlaying){
			// Locks input while disabled; the base animation is kept only when
			// alwaysFinishActiveTransition is set.
			this.lockInput = true;
			if (this.animating && !this.alwaysFinishActiveTransition) {
				base.StopAnim();
			}
			this.animating = false;
			this.bolehPlayAnimasiAnimCode = false;
			this.removeFromAnimCodeList();
		}		
	}

	public string GetCurrentLabel(){
		return this.currentLabel;
	}

	public int GetCurrentFrame(){
		// Falls back to the default animation's frame when none is selected or the list is empty.
		if(Index_Anim_Code == -1 || AnimasiAnimCode.Count == 0){
			this.lastFrame = this.AnimationDefault.nowFrame;
			return lastFrame;
		}
		
		this.lastFrame = AnimasiAnimCode[Index_Anim_Code].nowFrame;
		return lastFrame;
	}

	protected void SetCurrentFrame(int frame){
		this.setDefaultFrame = frame;
		base.SetCurFrame(frame);
	}

	/// <summary>
	/// Caches the count so the last known value, initially 0, is returned when there is no current
	/// animation.
	/// </summary>
	public int getMaxFrame() {
		if (base.GetCurAnim() != null){
			lastMaxFrame = base.GetCurAnim().GetFrameCount();		
			return lastMaxFrame;
		}
		return lastMaxFrame;
	}

	public void gotoAndPlay(int CurFrame){
		this.isGotoAndPlayThenStop = false;
		this.isGotoAndPlayThenLoop = false;
		// The frame becomes the starting index in the default sequence.
		this.PlayAnim(0,CurFrame);
	}

	public void gotoAndPlayThenStop(int startFrame, int endFrame){
		this.endOfFrame = endFrame;
		this.gotoAndPlay(startFrame);
		// The flags are set after gotoAndPlay because it clears them.
		this.isGotoAndPlayThenLoop = false;
		this.isGotoAndPlayThenStop = true;
	}

	public void gotoAndPlayThenLoop(int startFrame, int endFrame){
		this.startOfFrame = startFrame;
		this.endOfFrame = endFrame;
		this.gotoAndPlay(startFrame);
		this.isGotoAndPlayThenStop = false;
		this.isGotoAndPlayThenLoop = true;
	}

	public void gotoAndStop(int CurFrame){
		try{
			this.StopAnim();
			// Coroutines cannot start on an inactive object, so the frame is only queued while the
			// object is active; exceptions are logged rather than thrown.
			if(this != null && this.gameObject.activeInHierarchy){
				this.StartCoroutine(this.GotoAndStopCouroutine(CurFrame));
			}
		}catch(Exception e){
			Debug.Log(e.Message);
		}
	}

	protected IEnumerator GotoAndStopCouroutine(int CurFrame){
		// Waits, calling base.Start each frame, until the button has started and is visible, then
		// sets the frame and aligns the default animation's index with it.
		while(!this.m_started || this.m_hidden){
			base.Start();
			yield return null;
		}
		if(this == null){
			yield return null;
		}
		base.SetCurFrame(CurFrame);
		this.Index_Anim_Code = -1;
		AnimationDefault.nowFrame = CurFrame;
		AnimationDefault.nowIdx = CurFrame;
		this.lastFrame = CurFrame;
	}

	public bool isOver(){
		return this.isMouseOver;
	}

	public void removeFromAnimCodeList(){
		CodeAnimPump.Remove(this);
		this.currentLabel = string.Empty;
	}

	/// <summary>
	/// A changed entry count rebuilds the whole mirror; in every case each entry's parsed frame
	/// list is checked against its code.
	/// </summary>
	protected void isChangeMirror(){
		if(checkMirrorCount()){
			AnimCodeMirror.Clear();
			for(int i=0;i<AnimasiAnimCode.Count;i++){
				AnimCodeMirror.Add(AnimasiAnimCode[i].animCode);
			}
			checkAnimCodeExecute();
		}else{
			checkAnimCodeExecute();
		}
	}

	protected void doCheckMirror(){
		// Runs only outside play mode.
		if(Application.isPlaying){
			return;
		}
		isChangeMirror();
	}

	protected bool checkMirrorCount(){
		if(AnimasiAnimCode.Count != AnimCodeMirror.Count){
			return true;
		}
		return false;
	}

	protected void checkAnimCodeExecute(){
		for(int i=0;i<AnimasiAnimCode.Count;i++){
			// An entry is reparsed when its parsed list length differs from the number of items in
			// its code string.
			if (ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[i].animCode) != AnimasiAnimCode[i].animCodeExecute.Count) {
				copyAnimcodeExecute(i);
				print ("==================================================");
				print ("Object = "+name);
				print ("Index AnimCode = "+ i);
				print ("Has Applied !!!");								
			}
		}
	}

	protected void copyAnimcodeExecute(int index){
		AnimasiAnimCode[index].animCodeExecute.Clear();
		AnimCodeMirror[index] = AnimasiAnimCode[index].animCode;
		for(int j=0;j<ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[index].animCode);j++){
			// An empty code stops parsing; int.Parse throws on any item that is not a number.
			if(AnimasiAnimCode[index].animCode != string.Empty){
				int animFrame = int.Parse(ButtonMelvatoSupport.GetItemPos(AnimasiAnimCode[index].animCode,(j+1)));
				AnimasiAnimCode[index].animCodeExecute.Add(animFrame);
			}else{
				break;
			}
		}
	}

	/// <summary>
	/// Unlike the base method, this only unregisters from the pump and records the last named
	/// animation played.
	/// </summary>
	public override void StopAnim ()
	{		
		this.animating = false;		
		this.bolehPlayAnimasiAnimCode = false;
		this.removeFromAnimCodeList();							
		if(Index_Anim_Code != -1 && Index_Anim_Code < AnimasiAnimCode.Count){
			this.LastAnimCodePlayed = this.AnimasiAnimCode[Index_Anim_Code].name;
		}
		// Only one callback fires: the one that carries data wins over the base
		// animCompleteDelegate.
		if (this.animCompleteDelegateMelvato != null) {
			this.animCompleteDelegateMelvato(this,this.animCompleteDelegateData);						
		}else if (this.animCompleteDelegate != null) {
			this.animCompleteDelegate(this);					
		}

	}

	public void PlayAnim ()
	{
		this.isGotoAndPlayThenStop = false;
		this.isGotoAndPlayThenLoop = false;
		this.currentLabel = "DefaultAnim";
		this.Timing_Anim_Code = 0;
		// Any earlier registration is removed before playback restarts from index 0 of the default
		// sequence.
		this.removeFromAnimCodeList();
		this.bolehPlayAnimasiAnimCode = true;
		this.AnimationDefault.nowIdx = 0;
		this.Index_Anim_Code = -1;
		this.animating = true;      
		CodeAnimPump.Add(this);
	}

	public void PlayAnim(int index, int frame)
	{
		this.currentLabel = "DefaultAnim";
		this.Timing_Anim_Code = 0;
		this.removeFromAnimCodeList();
		this.Index_Anim_Code = -1;
		this.AnimationDefault.nowIdx = frame;
		this.bolehPlayAnimasiAnimCode = true;
		this.animating = true;      
		CodeAnimPump.Add(this);
	}
	
	/// <summary>
	/// An unknown name does nothing.
	/// </summary>
	public void playAnimCode(string name){
		this.reverseAnimCode = false;
		for(int i=0;i<AnimasiAnimCode.Count;i++){
			if (this.AnimasiAnimCode[i].name == name) {
				this.animCodeMaxIdx = ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[i].animCode);
				this.Timing_Anim_Code = 0;
				this.Index_Anim_Code = i;
				this.currentLabel = AnimasiAnimCode[Index_Anim_Code].name;
				this.removeFromAnimCodeList();
				this.bolehPlayAnimasiAnimCode = true;
				this.AnimasiAnimCode [Index_Anim_Code].nowIdx = 0;
				this.animating = true;								
				CodeAnimPump.Add(this);
				break;
			}
		}
	}
	
	public void playAnimCode(int indexAnimCode){
		this.reverseAnimCode = false;
		// No bounds check: an out-of-range index throws from the list indexer.
		this.animCodeMaxIdx = ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[indexAnimCode].animCode);
		this.Timing_Anim_Code = 0;
		this.removeFromAnimCodeList();
		this.Index_Anim_Code = indexAnimCode;
		this.currentLabel = AnimasiAnimCode[Index_Anim_Code].name;
		this.bolehPlayAnimasiAnimCode = true;
		this.AnimasiAnimCode [Index_Anim_Code].nowIdx = 0;
		this.animating = true;
		CodeAnimPump.Add(this);				
	}
	public void playAnimCodeInReverse(string name){
		this.reverseAnimCode = true;
		for(int i=0;i<AnimasiAnimCode.Count;i++){
			if (this.AnimasiAnimCode[i].name == name) {
				this.animCodeMaxIdx = ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[i].animCode);
				this.Timing_Anim_Code = 0;
				this.Index_Anim_Code = i;
				this.currentLabel = AnimasiAnimCode[Index_Anim_Code].name;
				this.removeFromAnimCodeList();
				this.bolehPlayAnimasiAnimCode = true;
				// Reverse play starts at the last parsed frame.
				this.AnimasiAnimCode [Index_Anim_Code].nowIdx = this.AnimasiAnimCode [Index_Anim_Code].animCodeExecute.Count -1;
				this.animating = true;								
				CodeAnimPump.Add(this);
				break;
			}
		}
	}
	public void playAnimCodeInReverse(int indexAnimCode){
		this.reverseAnimCode = true;
		this.animCodeMaxIdx = ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[indexAnimCode].animCode);
		this.Timing_Anim_Code = 0;
		this.removeFromAnimCodeList();
		this.Index_Anim_Code = indexAnimCode;
		this.currentLabel = AnimasiAnimCode[Index_Anim_Code].name;
		this.bolehPlayAnimasiAnimCode = true;
		this.AnimasiAnimCode [Index_Anim_Code].nowIdx = this.AnimasiAnimCode[indexAnimCode].animCodeExecute.Count -1;
		this.animating = true;
		CodeAnimPump.Add(this);				
	}

	public bool LockInput {
		get {
			return lockInput;
		}
		set {
			lockInput = value;
		}
	}
	
	public override void OnInput(ref POINTER_INFO ptr){
		bool bf = true;
		// Input is ignored while disabled or locked. While the game is paused (timeScale 0), the
		// state resets to NORMAL unless checkOnPauseMode is set.
		if (!m_controlIsEnabled) {
			return;
		}
		if(lockInput){
			return;
		}
		if(Time.timeScale == 0 && !checkOnPauseMode){
			if(m_ctrlState != CONTROL_STATE.DISABLED){
				this.SetControlState(CONTROL_STATE.NORMAL);
			}
			return;
		}
		if (!this.IsHidden() && this != null) {
			if(this.bolehCekOver){
				// Hover is tested only on MOVE or NO_CHANGE from a non-touchpad pointer whose ray
				// hit this button's own collider.
				if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE || ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE){
					if(ptr.type != POINTER_INFO.POINTER_TYPE.TOUCHPAD){
						if(ptr.hitInfo.collider == collider ){
							if(this.pointOnSprite <= 0){
								if(!this.isMouseOver){
									if(this.soundOnOver != null){
										this.soundOnOver.PlayOneShot(this.soundOnOver.clip);
									}
									this.isMouseOver = true;
								}
							}else{
								float pxl = (float)this.pointOnSprite/255;
								// Turns the hit point into texel coordinates: the frame's UV
								// origin scaled by sizeUnitsPerUV, plus the hit's offset from the
								// sprite's left and bottom edges.
								this.checkPos = new Vector2((this.frameInfo.uvs.xMin)*this.sizeUnitsPerUV.x+ptr.hitInfo.point.x-(transform.position.x-(this.width/2)),(this.frameInfo.uvs.yMin)*this.sizeUnitsPerUV.y+ptr.hitInfo.point.y-(transform.position.y-(this.height/2)));
								if(m_spriteMesh != null){
									// Without a mesh, the alpha from the previous sample is
									// reused.
									this.pixelResult = ((Texture2D)m_spriteMesh.texture).GetPixel((int)this.checkPos.x,(int)this.checkPos.y);
								}							
								if(this.pixelResult.a >= pxl){
									if(!this.isMouseOver){
										if(!(this.soundOnOver == null) && ptr.evt != this.whenToInvoke){
											this.soundOnOver.PlayOneShot(this.soundOnOver.clip);
										}
										this.isMouseOver = true;
									}
								}else{
									if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && ptr.evt != this.whenToInvoke)){
										this.isMouseOver = false;
									}
								}
							}
						}
					}
				}else{
					if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && ptr.evt != this.whenToInvoke)){
						this.isMouseOver = false;
					}
				}
			}
			bool isOver = this.isMouseOver;

			// Leaving hover fires outDel once. Otherwise the state settles to NOACTION and the
			// hover test is allowed again.
			if(isOver == false){
				if(this.mouseEvt == MouseEvent.MOUSEOVER){
					this.mouseEvt = MouseEvent.MOUSEOUT;
					if(this.outDel!= null){
						this.outDel(this);
					}
				}else{
					this.mouseEvt = MouseEvent.NOACTION;
					bolehCekOver = true;
				}
			} else if(isOver == bf){
				if(this.mouseEvt != MouseEvent.MOUSEOVER){
					this.mouseEvt = MouseEvent.MOUSEOVER;
					if(this.overDel != null){
						this.overDel(this);
					}
				}
			}
			if (inputDelegate != null) {
				this.inputDelegate(ref ptr);
			}
			
			if(this.pointOnSprite >255){
				this.pointOnSprite = 255;
			}
			// Without a threshold every event goes to CheckPoint; with one, only events over
			// texels dense enough do.
			if(this.pointOnSprite <= 0){
				this.CheckPoint (ptr);	
			}else{
				if(this != null){									
					float pxl = (float)this.pointOnSprite/255;
					this.checkPos = new Vector2((this.frameInfo.uvs.xMin)*this.sizeUnitsPerUV.x+ptr.hitInfo.point.x-(transform.position.x-(this.width/2)),(this.frameInfo.uvs.yMin)*this.sizeUnitsPerUV.y+ptr.hitInfo.point.y-(transform.position.y-(this.height/2)));
					if(m_spriteMesh != null){
						this.pixelResult = ((Texture2D)m_spriteMesh.texture).GetPixel((int)this.checkPos.x,(int)this.checkPos.y);
					}									
					if(this.pixelResult.a >= pxl){						
						this.CheckPoint (ptr);	
					}else{						
						// On a transparent texel a drag keeps the button ACTIVE. Other events are
						// handed to the nearest other UI object under the ray.
						if(ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && this.controlState != CONTROL_STATE.ACTIVE){
							this.SetControlState(CONTROL_STATE.ACTIVE);

						}
						else{
							RaycastHit[] hits;
							hits = Physics.RaycastAll(ptr.ray,ptr.rayDepth,ptr.layerMask);
							if(hits.Length > 1){
								// Walks the hits from last down to index 1 and retargets to the
								// first UI object whose name differs from this one.
								for(int iHit = hits.Length -1 ; iHit > 0 ; iHit --){
									if (hits[iHit].collider.gameObject.GetComponent("IUIObject") != null) {
										IUIObject iuiObj = (IUIObject)hits[iHit].collider.gameObject.GetComponent("IUIObject");
										if(iuiObj.name != this.name){
											UIManager.instance.Retarget(this,iuiObj);
											break;
										}
									}
								}						
								bolehCekOver = true;
							}else{
								bolehCekOver = true;
							}
						}
					}
				}
			}
		}	
	}

	public override void Hide(bool tf)
	{
		// Ensures Start has run so the mesh and collider exist before they are toggled.
		if (!this.m_started)
		{
			this.Start();
		}
		this.m_hidden = tf;
		
		if (m_spriteMesh != null)
		{
			m_spriteMesh.Hide(tf);
		}
		
		if (Application.isPlaying && collider != null)
		{
			// The collider follows visibility in play mode, so hidden buttons take no raycast
			// hits.
			collider.enabled = !tf;
		}

		if(this.IsHidden() && !tf && Application.isPlaying){
			this.StopAnim();
		}
		this.UpdateCollider();
	}

	private void CheckPoint (POINTER_INFO ptr){
		if(this.deleted){
			return;
		}
		if(!m_controlIsEnabled || this.IsHidden()){
			OnInput(ref ptr);
			return;
		}
		// A click counts only on the configured event. It plays the click sound, invokes the named
		// method after the set delay, and then fires either the data-carrying delegate or the base
		// changeDelegate.
		if(ptr.evt == this.whenToInvoke){
			this.bolehCekOver = false;
			if(this.soundOnClick != null){
				soundOnClick.PlayOneShot(this.soundOnClick.clip);
			}
			if(this.scriptWithMethodToInvoke!= null){
				this.scriptWithMethodToInvoke.Invoke(this.methodToInvoke, this.delay);
			}
			if(this.valueChangedDelegateMelvato!= null){
				this.valueChangedDelegateMelvato(this,this.valueChangedDelegateData);
			}else if(this.changeDelegate != null) {
				this.changeDelegate(this);

			}
		}
		this.bolehCekOver = true;
	}

	new static public UIButtonMelvato Create (string name, Vector3 pos)
	{
		// Creates a new GameObject at the given position with this component added.
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		return (UIButtonMelvato)go.AddComponent(typeof(UIButtonMelvato));
	}
	
	new static public UIButtonMelvato Create (string name, Vector3 pos, Quaternion rotation)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.transform.rotation = rotation;
		return (UIButtonMelvato)go.AddComponent(typeof(UIButtonMelvato));
	}

	public void SetAnimCompleteDelegateObjMelvato(AnimCompleteDelegateObjMelvato del, int data){		
	}

	/// <summary>
	/// Explicit interface members expose the component's own GameObject and Transform.
	/// </summary>
	GameObject IObjMelvato.gameObject {
		get{ return this.gameObject;	}
	}

	Transform IObjMelvato.transform {
		get { return this.transform; }
	}
}
