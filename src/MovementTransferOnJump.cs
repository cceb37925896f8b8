/*
 * Four serializable named options, numbered 0 to 3, for jump movement transfer.
 */
using System;

[Serializable]
public enum MovementTransferOnJump {
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
