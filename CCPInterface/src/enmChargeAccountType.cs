namespace CCPInterface
{
	/// <summary>
	/// Values of CCObject.ChargeAccountTypeID: 1 to 5 are cards, 6 and 7 bank accounts.
	/// </summary>
	public enum enmChargeAccountType
	{
		NOTSET = 0,
		VISA = 1,
		MASTERCARD = 2,
		AMERICANEXPRESS = 3,
		DISCOVER = 4,
		DINERSCLUB = 5,
		CheckingAccount = 6,
		SavingsAccount = 7,
		JCB = 8
	}
}
