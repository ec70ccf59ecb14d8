using UnityEngine;

public enum MouseEvent { MOUSEOVER, MOUSEOUT, NOACTION }

public delegate void MelvatoDelegate(IObjMelvato obj);
public delegate void AnimCompleteDelegateMelvato(UIButtonMelvato obj, int data);
public delegate void AnimCompleteDelegateObjMelvato(IObjMelvato obj, int data);
public delegate void ValueChangedDelegateMelvato(UIButtonMelvato obj, int data);

// An object of the Melvato engine that tells its listeners when the mouse goes over and out of it.
public interface IObjMelvato
{
	GameObject gameObject { get; }
	Transform transform { get; }
	void addEventListener(MouseEvent evt, MelvatoDelegate del);
}
