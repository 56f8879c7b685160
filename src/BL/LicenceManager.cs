using Microsoft.Extensions.DependencyInjection;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    /// <summary>
    /// The licence package chosen on the plan screens: packages of PACKAGE_SIZE licences, their
    /// month and year prices (the plan's unit price from the API times the licences) and the
    /// in-app product ids for them.
    /// </summary>
    public class LicenceManager
    {
        private const int PACKAGE_SIZE = 5;

        private readonly PaymentsBL paymentsBL;
        private int minimumLicences = PACKAGE_SIZE;
        private double? unitPriceMonth, unitPriceYear;

        public int NumberLicences { get; private set; } = PACKAGE_SIZE;
        public string MonthPrice { get; private set; } = "";
        public string YearPrice { get; private set; } = "";
        public string ProductMonthId => $"chronos_premium_{NumberLicences}_month";
        public string ProductYearId => $"chronos_premium_{NumberLicences}_year";
        public bool InFirstPackage => NumberLicences <= minimumLicences;
        public bool InLastPackage => false;

        public LicenceManager()
        {
            paymentsBL = Startup.ServiceProvider?.GetService<PaymentsBL>() ?? new PaymentsBL(null);
        }

        /// <summary>
        /// The smallest package that holds the given number of users becomes the lowest one offered.
        /// </summary>
        public void SetMinimunPackage(int numberLicences)
        {
            minimumLicences = Math.Max(PACKAGE_SIZE, (numberLicences + PACKAGE_SIZE - 1) / PACKAGE_SIZE * PACKAGE_SIZE);
        }

        public async Task SetOptimalPackage(int numberUsers)
        {
            SetMinimunPackage(numberUsers);
            await SetPackageAsync(minimumLicences);
        }

        public async Task LoadLicenceAsync(Licence licence)
        {
            await SetPackageAsync(Math.Max(minimumLicences, licence.NumberLicences));
        }

        public async Task Next()
        {
            await SetPackageAsync(NumberLicences + PACKAGE_SIZE);
        }

        public async Task Previous()
        {
            await SetPackageAsync(Math.Max(minimumLicences, NumberLicences - PACKAGE_SIZE));
        }

        private async Task SetPackageAsync(int numberLicences)
        {
            NumberLicences = numberLicences;
            // The plan's unit prices are asked for once; each package only multiplies them.
            unitPriceMonth ??= await paymentsBL.GetPlanPriceAsync(EProductPlans.CHRONOS_PREMIUM, ELicenceInterval.Month);
            unitPriceYear ??= await paymentsBL.GetPlanPriceAsync(EProductPlans.CHRONOS_PREMIUM, ELicenceInterval.Year);
            MonthPrice = unitPriceMonth == 0 ? "" : (NumberLicences * unitPriceMonth.Value).ToString() + "€";
            YearPrice = unitPriceYear == 0 ? "" : (NumberLicences * unitPriceYear.Value).ToString() + "€";
        }
    }
}
