/*
 * Lets a temperature record be written to an Android Parcel by wrapping the same six values as the
 * core Temperature class. One constructor copies from a Temperature, and ToCoreObject copies back.
 * WriteToParcel flattens the values, and the nested creator rebuilds an instance by reading them
 * in the same order.
 */
using System;
using Android.OS;
using Java.Lang;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// A temperature class have parceable interface.
    /// </summary>
    public class ParcelableTemperature : Java.Lang.Object, IParcelable
    {
        public DateTime Day { get; set; }

        public decimal Temperature { get; set; }

        public int InputType { get; set; }

        public string ModelInfo { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// No file descriptors are written, so the content flags are 0.
        /// </summary>
        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            // Field order on the parcel is Day, CreatedAt, UpdatedAt, Temperature, InputType,
            // ModelInfo, and CreateFromParcel must read in exactly this order. Dates travel as
            // ticks, so DateTimeKind is not kept and restored dates are Unspecified.
            dest.WriteLong(Day.Ticks);
            dest.WriteLong(CreatedAt.Ticks);
            dest.WriteLong(UpdatedAt.Ticks);
            // The decimal travels as a double. A value like 36.55 round-trips, but digits beyond
            // double precision can change.
            dest.WriteDouble((double) this.Temperature);
            dest.WriteInt(InputType);
            dest.WriteString(ModelInfo);
        }

        public ParcelableTemperature(DateTime day, decimal temperature, DateTime createAt, DateTime updateAt, int inputType, string modelInfo)
        {
            this.Day = day;
            this.Temperature = temperature;
            this.InputType = inputType;
            this.ModelInfo = modelInfo;
            this.CreatedAt = createAt;
            this.UpdatedAt = updateAt;
        }

        public ParcelableTemperature(Temperature temperature)
        {
            this.Day = temperature.Day;
            this.Temperature = temperature.BasalBodyTemperature;
            this.InputType = temperature.InputType;
            this.ModelInfo = temperature.ModelInfo;
            this.CreatedAt = temperature.CreatedAt;
            this.UpdatedAt = temperature.UpdatedAt;
        }

        public Temperature ToCoreObject()
        {
            return new Temperature
            {
                Day = this.Day,
                BasalBodyTemperature = this.Temperature,
                InputType = this.InputType,
                ModelInfo = this.ModelInfo,
                CreatedAt = this.CreatedAt,
                UpdatedAt = this.UpdatedAt
            };
        }

        /// <summary>
        /// ExportField exposes this method's result as the static CREATOR field that Android looks
        /// up to unparcel the class.
        /// </summary>
        [global::Java.Interop.ExportField("CREATOR")]
        public static IParcelableCreator GetCreator()
        {
            return new ParcelableCreator();
        }

        private class ParcelableCreator : Java.Lang.Object, IParcelableCreator
        {
            #region IParcelableCreator implementation

            Java.Lang.Object IParcelableCreator.CreateFromParcel(Parcel source)
            {
                DateTime t = new DateTime(source.ReadLong());
                DateTime ca = new DateTime(source.ReadLong());
                DateTime ua = new DateTime(source.ReadLong());
                decimal te = (decimal) source.ReadDouble();
                int intType = source.ReadInt();
                string model = source.ReadString();
                // The constructor takes the temperature second and the dates after it, which
                // differs from the read order above.
                return new ParcelableTemperature(t, te, ca, ua, intType, model);
            }

            Java.Lang.Object[] IParcelableCreator.NewArray(int size)
            {
                // Returns an array of nulls of the requested length.
                return new Java.Lang.Object[size];
            }

            #endregion
        }
    }
}
