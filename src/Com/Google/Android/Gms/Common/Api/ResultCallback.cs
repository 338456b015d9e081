/*
 * Callback contract that receives a finished result of type R.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result 
	{
		void onResult(R arg_Result_1);
	}
}
