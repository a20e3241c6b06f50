// Stand-in for the Mobage SDK (DeNA): bank debit and balance; billing answers unpaid unless a test grants coins.
using System;

public class MobageTransaction
{
	public string id;
	public string state;
}

public class MobageBankDebit
{
	public static void continueTransaction(string transactionId, Action<MobageTransaction> onSuccess, Action<MobageError> onError, Action onCancel)
	{
		if (string.IsNullOrEmpty(transactionId))
		{
			onError(MobageError.CreateInternalError("transaction id is empty"));
			return;
		}
		if (Mobage.Bank.Account.TestCoins <= 0)
		{
			onCancel();
			return;
		}
		MobageTransaction transaction = new MobageTransaction();
		transaction.id = transactionId;
		transaction.state = "authorized";
		onSuccess(transaction);
	}

	public static void openTransaction(string transactionId, Action<MobageTransaction> onSuccess, Action<MobageError> onError)
	{
		if (string.IsNullOrEmpty(transactionId) || Mobage.Bank.Account.TestCoins <= 0)
		{
			onError(MobageError.CreateInternalError("transaction " + transactionId + " was not paid"));
			return;
		}
		MobageTransaction transaction = new MobageTransaction();
		transaction.id = transactionId;
		transaction.state = "open";
		onSuccess(transaction);
	}
}

namespace Mobage.Bank
{
	public class Account
	{
		// TEST ONLY: coins of the signed-in player's account. 0 (unpaid) unless a test sets it; while it is above 0
		// MobageBankDebit pays. The price of a transaction is not known here, so paying does not lower it.
		public static int TestCoins;

		public static void GetBalance(Action<int> onSuccess, Action<MobageError> onError)
		{
			if (MobagePlatform.UserId == null)
			{
				onError(MobageError.CreateInternalError("not logged in"));
				return;
			}
			onSuccess(TestCoins);
		}
	}
}
