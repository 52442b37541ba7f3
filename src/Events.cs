using UnityEngine.Events;

public class EventVoid : UnityEvent { }

public class EventInteger : UnityEvent<int> { }

public class EventBool : UnityEvent<bool> { }
