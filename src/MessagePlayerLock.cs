/*
 * Carries a lock or unlock flag as a "flow" message; the static count is shared by all instances.
 */
using UnityEngine;

[System.Serializable]
public class MessagePlayerLock : Message {
    public static int count = 0;
    public bool isLocked;   // lock or unlock flow?
    
    //constructor
    public MessagePlayerLock(bool isLocked) : base("flow") {this.isLocked = isLocked;}
    
    public override void Main() {}
}
