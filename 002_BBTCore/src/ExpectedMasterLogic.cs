/*
 * Holds one expected-dates record: SaveOrEdit always writes it with ExpectedId 0 through
 * InsertOrReplace, and Get and Delete take no key.
 */
using System;
namespace BBTCore{
public class ExpectedMasterLogic
{
public ExpectedMasterDao dao = new ExpectedMasterDao();
public virtual ExpectedMaster Get()
{
return this.dao.Select();
}
public virtual void SaveOrEdit(DateTime menstruation,DateTime ovulation,String pregnanyPossible,DateTime highPreginacyPeriodStart,DateTime highPreginacyPeriodEnd,int averagePeriod)
{
// Both timestamps are today's date, so CreatedAt is reset on every save.
ExpectedMaster expected = new ExpectedMaster(){
ExpectedId = 0
, Menstruation = menstruation
, Ovulation = ovulation
, PregnanyPossible = pregnanyPossible
, HighPregnacyCapabilityPossibleStart = highPreginacyPeriodStart
, HighPregnacyCapabilityPossibleEnd = highPreginacyPeriodEnd
, AveragePeriod = averagePeriod
, CreatedAt = System.DateTime.Today
, UpdatedAt = System.DateTime.Today};
this.dao.InsertOrReplace(expected);
}
public virtual void Delete()
{
this.dao.Delete();
}
}}
