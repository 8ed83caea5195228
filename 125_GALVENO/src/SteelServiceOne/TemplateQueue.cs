/*
 * Answers license questions by reading the product's license attributes through reflection and
 * testing feature entries in them. getProductLicenseAttributes loads an assembly from a folder
 * derived from a resolved path. The assembly file, type, instance and attribute names all come
 * from ClientProvider.EncryptData, using stored data and fixed seeds. A feature id maps to the
 * dictionary key id plus 1000, and an entry counts as granted when it holds a nonzero int.
 * CheckProductLicense requires all eleven fixed ids, one overload of CheckBuiltInLicense tests a
 * single id, and the other passes an id and an error value to helpers acting on that entry.
 */
using PrideZa.Diagnostics;
using System;

namespace GALVENO.SteelServiceOne
{
    static partial class TemplateQueue
    {
        /// <summary>
        /// Created once, when the class is first used, with default creation options.
        /// </summary>
        static PrideZa.Diagnostics.IIdeaLogger m_logger = ServerEventArgs.PublishDrive(AssistantDesigner.PublishDrive(95), default(PrideZa.Diagnostics.LoggerCreationOptions));
        internal static bool CheckProductLicense()
        {
            // start checking license
            dynamic returnedDictOne = getProductLicenseAttributes();
            if (returnedDictOne != null)
            {
                var returnedDict = returnedDictOne as System.Collections.Generic.IDictionary<int, object>;
                // Each check must pass before the next runs, so the first missing feature ends the
                // chain and control falls to the false return. For id 8 the key read is 1008.
                if (CheckLicenseAttribute(returnedDict,
                    Evaluate(() => 8)))
                    if (CheckLicenseAttribute(returnedDict,
                    Evaluate(() => 16)))
                        if (CheckLicenseAttribute(returnedDict,
                        Evaluate(() => 19)))
                            if (CheckLicenseAttribute(returnedDict,
                            Evaluate(() => 33)))
                                if (CheckLicenseAttribute(returnedDict,
                                Evaluate(() => 37)))
                                    if (CheckLicenseAttribute(returnedDict,
                                    Evaluate(() => 41)))
                                        if (CheckLicenseAttribute(returnedDict,
                                        Evaluate(() => 46)))
                                            if (CheckLicenseAttribute(returnedDict,
                                            Evaluate(() => 48)))
                                                if (CheckLicenseAttribute(returnedDict,
                                                Evaluate(() => 51)))
                                                    if (CheckLicenseAttribute(returnedDict,
                                                    Evaluate(() => 53)))
                                                        if (CheckLicenseAttribute(returnedDict,
                                                        Evaluate(() => 55)))
                                                            return true;
                return false;
            }
            else { return false; }
        }

        internal static bool CheckBuiltInLicense(int functionalityId)
        {
            // The attributes are loaded again by reflection on every call, because nothing here
            // caches them.
            dynamic returnedDictOne = getProductLicenseAttributes();
            if (returnedDictOne != null)
            {
                return CheckLicenseAttribute(returnedDictOne as System.Collections.Generic.IDictionary<int, object>, functionalityId);
            }
            return false;
        }

        internal static void CheckBuiltInLicense(int functionalityId, object error)
        {
            var dict = getProductLicenseAttributes() as System.Collections.Generic.IDictionary<int, object>;
            // Both helpers get the same key, so for id 5 they act on the entry at 1005.
            TextFileStack.PublishDrive(dict, Evaluate(() => 1000) + functionalityId);
            ClientConverter.PublishDrive(dict, Evaluate(() => 1000) + functionalityId, error);
        }

        private static bool CheckLicenseAttribute(System.Collections.Generic.IDictionary<int, dynamic> dict, int key)
        {
            object value = null;
            // Only value decides the result, so a missing key and a stored 0 both give false. A
            // non-null value must be a boxed int.
            bool resF = FunctionContext.PublishDrive((System.Collections.Generic.IDictionary<int, object>)dict, Evaluate(() => 1000) + key, ref value);
            if (value == null || (int)value == 0)
                return false;
            else
                return true;
        }

        internal static object getProductLicenseAttributes()
        {
            var provider = new ClientProvider();
            var tPath = WindowFactory.PublishDrive(CommandType.PublishDrive(PackageScope.PublishDrive()));
            // The assembly path combines two parts of tPath with a file name decoded from seed 8.
            var asm = PageSet.PublishDrive(View.PublishDrive(LineSet.PublishDrive(FormFactory.PublishDrive(View.PublishDrive(PageInvoker.PublishDrive(tPath), MethodScope.PublishDrive(tPath)))), GetAssemblyFolder(() => provider.EncryptData(AssemblyFileNameData, (byte)8, '\0'))));
            // The type name uses seed 12 and the instance member name uses seed 31. The member is
            // read with no target and no arguments.
            var asmLicense = FunctionResolver.PublishDrive(ComponentOptions.PublishDrive(PluginSite.PublishDrive(asm, provider.EncryptData(LicenseTypeNameData, (byte)12, '\0'), true, true), provider.EncryptData(LicenseInstanceNameData, (byte)31, '\0')), null, null);
            // The attributes property name is also decoded with seed 31 and read from the instance
            // just obtained.
            var value = StoreScope.PublishDrive(ComponentOptions.PublishDrive(MenuList.PublishDrive(asmLicense), provider.EncryptData(AttributesNameData, (byte)31, '\0')), asmLicense);
            return value;
        }

        static string GetAssemblyFolder(Func<string> funct)
        {
            return Directory.PublishDrive(funct);
        }

        static int Evaluate(Func<int> funct)
        {
            return SymbolToken.PublishDrive(funct);
        }
    }
}
