/*
 * Holds one commune record made of the codes and names of its province, district and commune, all
 * stored as plain strings. The constructor takes the six values in province, district, commune
 * order, each as code then name. Every property reads or writes its matching field directly, so
 * null or empty values pass through unchanged.
 */
namespace ZenvoTor
{
    public class Commune
    {
        private string provinceCode;
        private string provinceName;
        private string districtCode;
        private string districtName;
        private string communeCode;
        private string communeName;

        /// <summary>
        /// Argument order matters: each pair is code before name, and swapping two of them still
        /// compiles because all six parameters are strings.
        /// </summary>
        public Commune(string provinceCode, string provinceName, string districtCode, string districtName, string communeCode, string communeName)
        {
            this.provinceCode = provinceCode;
            this.provinceName = provinceName;
            this.districtCode = districtCode;
            this.districtName = districtName;
            this.communeCode = communeCode;
            this.communeName = communeName;
        }

        /// <summary>
        /// The properties are declared in district, province, commune order rather than constructor
        /// order, and their setters let callers change any part after construction.
        /// </summary>
        public string DistrictCode
        {
            get
            {
                return this.districtCode;
            }
            set
            {
                this.districtCode = value;
            }
        }

        public string DistrictName
        {
            get
            {
                return this.districtName;
            }
            set
            {
                this.districtName = value;
            }
        }

        public string ProvinceCode
        {
            get
            {
                return this.provinceCode;
            }
            set
            {
                this.provinceCode = value;
            }
        }

        public string ProvinceName
        {
            get
            {
                return this.provinceName;
            }
            set
            {
                this.provinceName = value;
            }
        }

        public string CommuneCode
        {
            get
            {
                return this.communeCode;
            }
            set
            {
                this.communeCode = value;
            }
        }

        public string CommuneName
        {
            get
            {
                return this.communeName;
            }
            set
            {
                this.communeName = value;
            }
        }
    }
}
