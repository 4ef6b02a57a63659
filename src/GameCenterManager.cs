using System;

/// <summary>
/// Time Span type enumeration (for getting leaderboard scores)
/// </summary>
public enum GK_TimeSpan{
   /// <summary>
   /// GK_TODAY
   /// </summary>
   TODAY = 0,
   /// <summary>
   /// GK_WEEK
   /// </summary>
   WEEK = 1,
   /// <summary>
   /// GK_ALL_TIME
   /// </summary>
   ALL_TIME = 2
};

/// <summary>
/// Collection type (for getting leaderboard scores)
/// </summary>
public enum GK_CollectionType{
   /// <summary>
   /// GK_FRIENDS_ONLY
   /// </summary>
	FRIENDS = 0,
	/// <summary>
	/// GK_COLLECTION_GLOBAL
	/// </summary>
	GLOBAL =1
}

/// <summary>
/// Photo Size (used for getting player photos)
/// </summary>
public enum GK_PhotoSize{
   /// <summary>
   /// GKPhotoSizeSmall
   /// </summary>
	GKPhotoSizeSmall = 0,
	/// <summary>
	/// GKPhotoSizeNormal
	/// </summary>
	GKPhotoSizeNormal = 1
}


/// <summary>
/// GK_Match send data model.
/// </summary>
public enum GK_MatchSendDataMode{
   /// <summary>
   /// RELIABLE is 0, so an unset field reads as reliable.
   /// </summary>
   RELIABLE     = 0,   /// <summary> GKMatchSendDataReliable   </summary>
   UNRELIABLE  = 1   /// <summary> GKMatchSendDataUnreliable </summary>
}


/// <summary>
/// Player connection states.
/// </summary>
public enum GK_PlayerConnectionState {
				  /// <summary>
				  /// Unknown is 0, the value of any unset field; the explicit numbers stay fixed if
				  /// members are reordered.
				  /// </summary>
				  Unknown         = 0,           /// <summary>GKPlayerStateUnknown </summary>
				  Connected      = 1,           /// <summary>GKPlayerStateConnected </summary>
				 Disconnected  = 2            /// <summary>GKPlayerStateDisconnected </summary>
}


/// <summary>
/// invitation recepient responses
/// </summary>
public enum GK_InviteRecipientResponse{
   /// <summary>
   /// GKInviteRecipientResponseAccepted
   /// </summary>
	Accepted=0,
	/// <summary>
	/// GKInviteRecipientResponseDeclined
	/// </summary>
	Declined=1,
	/// <summary>
	/// GKInviteRecipientResponseFailed
	/// </summary>
	Failed=2,
	/// <summary>
	/// GKInviteRecipientResponseIncompatible
	/// </summary>
	Incompatible=3,
	/// <summary>
	/// GKInviteRecipientResponseUnableToConnect
	/// </summary>
	UnableToConnect=4,     
   /// <summary>
   /// There was no answer from a remote player.
   /// </summary>
   NoAnswer=5
}



/// <summary>
/// Match type enumerator
/// GKMatchType
/// </summary>
public enum GK_MatchType
{
	/// <summary>
	/// TurnBased is 0, so an unset match type reads as TurnBased.
	/// </summary>
	TurnBased = 0,
	RealTime = 1
}

/// <summary>
/// Turn based match status model.
/// </summary>
public enum GK_TurnBasedMatchStatus{
   /// <summary>
   /// Unknown is 0 and the default; the trailing comma after Matching is allowed.
   /// </summary>
   Unknown     =0,     //GKTurnBasedMatchStatusUnknown 
   Open       = 1,     // GKTurnBasedMatchStatusOpen     
   Ended      = 2,     // GKTurnBasedMatchStatusEnded    
   Matching   = 3,     //GKTurnBasedMatchStatusMatching 
}


/// <summary>
/// Turn based match outcome model
/// </summary>
public enum GK_TurnBasedMatchOutcome
{
	/// <summary>
	/// None is 0 and the default. Results are 1 to 5; First to Fourth (6 to 9) are placings.
	/// </summary>
	None =0,              //GKTurnBasedMatchOutcomeNone      
	Quit =1,              //GKTurnBasedMatchOutcomeQuit      
	Won =2,               //GKTurnBasedMatchOutcomeWon       
	Lost =3,              //  GKTurnBasedMatchOutcomeLost      
	Tied =4,              // GKTurnBasedMatchOutcomeTied      
	TimeExpired =5,       //  GKTurnBasedMatchOutcomeTimeExpired           
	First =6,             // GKTurnBasedMatchOutcomeFirst                 
	Second =7,            //  GKTurnBasedMatchOutcomeSecond                
	Third =8,             //  GKTurnBasedMatchOutcomeThird                 
	Fourth =9             // GKTurnBasedMatchOutcomeFourth                
}


/// <summary>
/// GK turn based participant status model.
/// GKTurnBasedParticipantStatu
/// </summary>
public enum GK_TurnBasedParticipantStatus{
   /// <summary>
   /// Unknown 0 is the default; Active is 4 and Done 5.
   /// </summary>
   Unknown   =0,          //GKTurnBasedParticipantStatusUnknown   
   Invited  = 1,          // GKTurnBasedParticipantStatusInvited   
   Declined = 2,          // GKTurnBasedParticipantStatusDeclined  
   Matching =  3,          // GKTurnBasedParticipantStatusMatching  
   Active   =  4,          //GKTurnBasedParticipantStatusActive    
   Done      = 5,         //GKTurnBasedParticipantStatusDone      
}
