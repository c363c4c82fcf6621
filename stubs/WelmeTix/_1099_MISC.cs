// Stand-in for the host program's SDK (WelmeTixData): the 2026 Form 1099-MISC data class, with the
// boxes that the print plug-ins in src/ fill.
using System.Collections.Generic;
using System.Globalization;
using WelmeTixInterfaces;
using WelmeTixInterfaces.Forms2026;

namespace WelmeTixData.Forms2026
{
    /// <summary>
    /// One 1099-MISC return: the payer, the recipient and boxes 1 to 18.
    /// </summary>
    public class _1099_MISC : I_1099_MISC
    {
        public string PayerName { get; set; }
        public string PayerAddress { get; set; }
        public string PayerTIN { get; set; }
        public string RecipientTIN { get; set; }
        public string RecipientName { get; set; }
        public string RecipientStreet { get; set; }
        public string RecipientCity { get; set; }
        public string AccountNumber { get; set; }
        public bool SecondTINNotice { get; set; }
        public decimal Rents { get; set; }
        public decimal Royalties { get; set; }
        public decimal OtherIncome { get; set; }
        public decimal FederalIncomeTaxWithheld { get; set; }
        public decimal FishingBoatProceeds { get; set; }
        public decimal MedicalHealthCarePayments { get; set; }
        public bool DirectSales { get; set; }
        public decimal SubstitutePayments { get; set; }
        public decimal CropInsuranceProceeds { get; set; }
        public decimal GrossProceedsAttorney { get; set; }
        public decimal FishPurchasedForResale { get; set; }
        public decimal Section409ADeferrals { get; set; }
        public bool FATCAFilingRequirement { get; set; }
        public decimal ExcessGoldenParachute { get; set; }
        public decimal NonqualifiedDeferredCompensation { get; set; }
        public decimal StateTaxWithheld { get; set; }
        public string StatePayerStateNo { get; set; }
        public decimal StateIncome { get; set; }

        /// <summary>
        /// One field a box. The names end in "#", so the print classes can add the slot number.
        /// </summary>
        public List<FieldData> ToFieldData()
        {
            return new List<FieldData>
            {
                Field("PayerName#", PayerName),
                Field("PayerAddress#", PayerAddress),
                Field("PayerTIN#", PayerTIN),
                Field("RecipientTIN#", RecipientTIN),
                Field("RecipientName#", RecipientName),
                Field("RecipientStreet#", RecipientStreet),
                Field("RecipientCity#", RecipientCity),
                Field("AccountNumber#", AccountNumber),
                Field("SecondTINNotice#", SecondTINNotice),
                Field("Box1#", Rents),
                Field("Box2#", Royalties),
                Field("Box3#", OtherIncome),
                Field("Box4#", FederalIncomeTaxWithheld),
                Field("Box5#", FishingBoatProceeds),
                Field("Box6#", MedicalHealthCarePayments),
                Field("Box7#", DirectSales),
                Field("Box8#", SubstitutePayments),
                Field("Box9#", CropInsuranceProceeds),
                Field("Box10#", GrossProceedsAttorney),
                Field("Box11#", FishPurchasedForResale),
                Field("Box12#", Section409ADeferrals),
                Field("Box13#", FATCAFilingRequirement),
                Field("Box14#", ExcessGoldenParachute),
                Field("Box15#", NonqualifiedDeferredCompensation),
                Field("Box16#", StateTaxWithheld),
                Field("Box17#", StatePayerStateNo),
                Field("Box18#", StateIncome),
            };
        }

        private static FieldData Field(string name, string value)
        {
            return new FieldData { Name = name, Value = value };
        }

        /// <summary>
        /// A checked box prints "X", an unchecked one nothing.
        /// </summary>
        private static FieldData Field(string name, bool value)
        {
            return Field(name, value ? "X" : "");
        }

        /// <summary>
        /// An amount prints as 1,234.56, and an amount of 0 prints nothing.
        /// </summary>
        private static FieldData Field(string name, decimal value)
        {
            return Field(name, value == 0 ? "" : value.ToString("N2", CultureInfo.InvariantCulture));
        }
    }
}
