/*
 * Implements IValneVikInfoDao on top of shared preferences and app configuration, using the
 * Context given at construction for every call. DeleteClientToken removes the UID along with the
 * token. ClearHabituationFlag builds a HabituationFacade over a new DAO for the same context and
 * clears all its notify flags.
 */
using System;
using Android.Content;
using BBTCore;

namespace BBT.Droid
{
	public class ValneVikInfoDao : IValneVikInfoDao
	{
		private Context context;

		public ValneVikInfoDao(Context context)
		{
			this.context = context;
		}

		public void SaveConnectionResultToValneVik(bool isSuccess)
		{
			SharedPreferencesManager.SaveConnectionResultToValneVik(context, isSuccess);
		}

		public String GetClientId()
		{
			return Settings.GetStringConfiguration(context, "AuthorizationProvider_ClientId");
		}

		public void SaveClientToken(String clientToken)
		{
			SharedPreferencesManager.SaveClientToken(context, clientToken);
		}

		public String GetClientToken()
		{
			return SharedPreferencesManager.GetClientToken(context);
		}

		public void DeleteClientToken()
		{
			SharedPreferencesManager.DeleteClientToken(context);
			// The UID goes with the token, matching what Logout deletes.
			SharedPreferencesManager.DeleteUid(context);
		}

		virtual public void ClearHabituationFlag()
		{
			HabituationFacade hf = new HabituationFacade(new ValneVikInfoDao(context));
			hf.ClearAllNotifyFlag();
		}
	}
}
