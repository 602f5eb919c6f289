using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public interface IOKMessage { void OnOK(int id); }
public interface IYESNOMessage { void OnYES(int id); void OnNO(int id); }
public class MessageManager : SingletonMonoBehaviour<MessageManager> { public enum eMessageType { OK, YESNO, ADS_Coin, ADS_Fever } public class MessageTask { public MessageTask(string title, string message, eMessageType type = eMessageType.OK, GameObject target = null, int id = 0, bool backToTitle = false){} } public void MessageView(MessageTask t){} public void MessageClose(){} public void TitleBadgeGetView(){} }
