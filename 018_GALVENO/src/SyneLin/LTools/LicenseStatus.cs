using System.ComponentModel;

namespace SyneLin.LTools
{
	/// <summary>
	/// Numbers must match the native license status codes exactly. Several entries share a
	/// Description, so the description text cannot be mapped back to a single value.
	/// </summary>
	internal enum LicenseStatus
	{
		[Description("Normal LTCO")]
		PROD_LTCO_AUTHORIZED = 51,
		[Description("Online concurrency LTCO")]
		PROD_LTCO_CONCURRENT = 53,
		[Description("NetworkMaster")]
		PROD_LTCO_ACCOUNT = 54,
		[Description("ABL concurrent LTCO")]
		PROD_LTCO_ACCOUNT_CONCURRENT = 55,
		[Description("NetworkMaster")]
		PROD_NETWORK_MASTER = 16,
		[Description("ActivatedNetworkLTCO")]
		PROD_NETWORK_LTCO = 15,
		[Description("ActivatedNetwork")]
		PROD_NETWORK = 14,
		[Description("ActivatedABL")]
		PROD_ABL = 4,
		[Description("ActivatedABLConcurrent")]
		PROD_ABL_CONCURRENT = 5,
		[Description("ActivatedConcurrent")]
		PROD_CONCURRENT = 3,
		[Description("InTrial")]
		PROD_INTRIAL = 2,
		[Description("Authorized")]
		PROD_AUTHORIZED = 1,
		[Description("Undetermined")]
		PROD_UNDETERMINED = 0,
		[Description("Product has expired")]
		PROD_PRODUCT_EXPIRED = -1,
		[Description("Backtime Counter Tripped")]
		PROD_BTCOUNTER = -2,
		[Description("Feature not Authorised")]
		PROD_FAETURESWICHEDOFF = -3,
		[Description("Feature/Product not Found")]
		PROD_PRODFEATNOTFOUND = -4,
		[Description("License doesn't verify")]
		PROD_LICENSE_DOESNT_VERIFY = -5,
		[Description("Returned license to server")]
		PROD_RETURNED_LICENSE = -6,
		[Description("Date set back too far")]
		PROD_DATE_SET_BACK_TOO_FAR = -7,
		[Description("Product in Invalid State")]
		PROD_INVALID_STATE = -8,
		[Description("License is a activation receipt")]
		PROD_OFFLINELIC_RECEIPT = -9,
		[Description("No Available Licenses")]
		PROD_NO_LICENSES = -50,
		[Description("Daemon Failed to Verify")]
		PROD_DAEMON_VERIFY_FAILURE = -51,
		[Description("Daemon System ID Failure")]
		PROD_DAEMON_SYSTEMID_FAILURE = -52,
		[Description("Daemon didn't find metadata")]
		PROD_DAEMON_MISSING_META = -53,
		[Description("Shafer marked Simon invalid")]
		PROD_SHAFER_INVALID = -60,
		[Description("ABL cached credentials need validattion")]
		PROD_SHAFER_CREDCHECK = -70,
		[Description("Error start")]
		PROD_SERVER_ERROR_START = 100,
		[Description("Product is InActive")]
		PROD_PRODINACTIVE = -110,
		[Description("Invalid Trial Period")]
		PROD_INVALIDTRIAL = -111,
		[Description("ComputerID has already been activated")]
		PROD_COMPUTERIDALREADYACTIVE = -112,
		[Description("Trial Expired")]
		PROD_TRIAL_EXPIRED = -113,
		[Description("LicenseCode is inactive")]
		PROD_LCINACTIVE = -114,
		[Description("Number of Allowed Activations Exceeded")]
		PROD_NOT_AUTHORIZED = -115,
		[Description("Subscription Expired")]
		PROD_SUBSCRIPTION_EXPIRED = -116,
		[Description("Duplicate Device ID")]
		PROD_DUPLICATE_DEVICE = -117,
		[Description("Too Many Heartbeats Missed (Network)")]
		PROD_MISSED_HEARTBEATS = -200,
		[Description("Seat Revoked By Daemon")]
		PROD_SEAT_REVOKED = -201
	}
}
