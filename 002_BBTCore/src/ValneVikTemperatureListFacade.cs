/*
 * Saves a list of temperature readings locally and to the ValneVik service after first syncing
 * from it. SaveTemperatureList records a failed connection, checks the network, syncs, and
 * refreshes expected data when local data is behind. It then converts the readings to BbtMaster
 * records, writes them locally and then remotely, and commits both transaction scopes only when
 * every step succeeded. The connection result is set to true only on that full success path.
 * SaveToLocal and SaveToValneVik are virtual, so a subclass can replace either write.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BBTCore;

public class ValneVikTemperatureListFacade : ValneVikFacade
{
    public ValneVikTemperatureListFacade(IValneVikInfoDao dao) : base(
        dao)
    {
    }

    /// <summary>
    /// Runs the synchronous save on a thread-pool thread. This overload takes no custom-profile
    /// callback, so that argument stays null.
    /// </summary>
    public async Task<ValneVikExecuteResult> SaveTemperatureListAsync(
        bool isValidNetworkState,
        List<Temperature> temperatureList,
        Action<ProfileDto> saveProfileAction = null)
    {
        ValneVikExecuteResult result = await Task.Run(() => SaveTemperatureList(isValidNetworkState, temperatureList,
            saveProfileAction));
        return result;
    }

    public ValneVikExecuteResult SaveTemperatureList(
        bool isValidNetworkState,
        List<Temperature> temperatureList,
        Action<ProfileDto> saveProfileAction = null,
        Action<CustomProfileDto> saveCustomProfileAction = null)
    {
        // Recorded as false before any work, so every early return leaves a failed connection
        // result stored.
        valneVikInfoLogic.SaveConnectionResultToValneVik(false);
        if (!isValidNetworkState)
        {
            return ValneVikExecuteResult.NetworkError;
        }

        var result = SynchronizingDataFromValneVik(
            true,
            saveProfileAction,
            saveCustomProfileAction);
        using (var scope = new TransactionScope())
        using (var masterScope = new TransactionMasterScope())
        {
            // A "not latest" result still lets the save continue once the expected data has been
            // updated. A failed update ends the method before any reading is saved.
            if (ValneVikResultHandler.IsLocalDataNotLatest(result))
            {
                var updateResult = UpdateExpectedData();
                if (ValneVikResultHandler.IsSuccess(updateResult))
                {
                    valneVikInfoLogic.ResetAppSettingByMenstruationUpdated();
                }
                else
                {
                    // Returning inside the using blocks skips both Commit calls.
                    return updateResult;
                }
            }

            if (!ValneVikResultHandler.IsSuccess(result) && !ValneVikResultHandler.IsLocalDataNotLatest(result))
            {
                return result;
            }

            var bbtMasterList = BbtMasterDxo.Convert(temperatureList);
            // The local write comes before the remote write. A failure of either returns before
            // the commits.
            result = SaveToLocal(temperatureList, bbtMasterList);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            result = SaveToValneVik(bbtMasterList);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            scope.Commit();
            masterScope.Commit();
        }

        valneVikInfoLogic.SaveConnectionResultToValneVik(true);
        return result;
    }

    protected virtual ValneVikExecuteResult SaveToLocal(List<Temperature> temperatureList,
        List<BbtMaster> bbtMasterList)
    {
        var bbtMasterResult = bbtMasterLogic.InsertOrReplaceAll(bbtMasterList);
        var temperatureResult = temperatureLogic.InsertOrReplaceAll(temperatureList);
        // A failure of either store is reported as DiskSpaceShortage, whatever result the logic
        // returned.
        if (bbtMasterResult != BbtMasterLogic.Result.Success
            || temperatureResult != TemperatureLogic.Result.Success)
        {
            return ValneVikExecuteResult.DiskSpaceShortage;
        }

        return ValneVikExecuteResult.Success;
    }

    protected virtual ValneVikExecuteResult SaveToValneVik(List<BbtMaster> bbtMasterList)
    {
        var valneVikModel = BbtMasterDxo.Convert(bbtMasterList);
        BaseValneVikReceive valneVikResult = valneVikLogic.SaveData<BbtMaster>(valneVikModel);
        var result = ValneVikResultHandler.GetResult(valneVikResult.ErrorCode, valneVikResult.ErrorDescription);
        if (ValneVikResultHandler.IsSuccess(result))
        {
            DateTime lastModifiedTime = valneVikResult.LastModifiedTime;
            // On success, the server's last-modified time is stored for BbtMaster, and the result
            // of that save becomes the method's result.
            result = SaveLastModifiedDate(lastModifiedTime, typeof(BbtMaster));
        }

        return result;
    }
}
