/*
 * Loads a writer plug-in assembly from a file path and builds a writer by reflection. GetWriter
 * scans the assembly's types for the first class with the requested simple name, an abstract
 * direct base, and a base named IWriterFactory somewhere in its chain. Process then instantiates
 * that class through its parameterless constructor and returns the result of calling its public
 * CreateInstance method that matches the argument types. Load, type-scan and invocation errors are
 * written to log4net and produce null.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;

namespace TORTEZA.WriterManager
{
    public class WriterManager
    {

        #region Constant Definitions

        private const string CLASS_NAME = "WriterManager";

        #endregion Constant Definitions

        #region Member Declaration
        public ILog m_objLogFile = null;
        #endregion // End Member Declaration

        #region Constructor

        /// <summary>
        /// Performs Creation of WriterManager
        /// </summary>
        public WriterManager()
        {
            // Configure log4net
            log4net.Config.XmlConfigurator.Configure();
            // log4net is configured from the application configuration before the logger named by
            // CLASS_NAME is fetched, so the first Info call below goes through that configuration.
            m_objLogFile = LogManager.GetLogger(CLASS_NAME);
            m_objLogFile.Info("WriterManager() -> ");
        }

        #endregion // End Constructor

        #region CheckBaseType

        /// <summary>
        /// Gets the Base type of the object
        /// </summary>
        /// <param name="p_type">Takes Type as an input.</param>
        /// <returns>True, if Base type ot the object is IWriterFactory,
        /// False otherwise.</returns>
        private bool CheckBaseType(Type p_type)
        {
            if (p_type != null && p_type.BaseType != null)
            {
                if (p_type.BaseType.Name.ToLower().CompareTo("object") != 0)
                {
                    if (p_type.BaseType.Name.CompareTo("IWriterFactory") == 0)
                        return true;

                    return CheckBaseType(p_type.BaseType);
                }

                return false;
            }

            return false;
        }

        #endregion // End CheckBaseType

        #region GetWriter


        /// <summary>
        /// Returns the Writer object,performs a invoke based on the Factory class name 
        /// sent.
        /// </summary>
        /// <param name="p_strDLLFullPath">Specifies the DLL full path</param>
        /// <param name="FactoryClassName">Specifies the Factory class name, whose 
        /// object creation is to be done</param>
        /// <param name="p_objParams">Specifies the parameters to be sent to the constructor</param>
        /// <returns>On successfull execution, returns the object reference,
        /// otherwise null.</returns>
        public object GetWriter(string p_strDLLFullPath, string FactoryClassName, object[] p_objParams)
        {

            m_objLogFile.Info("WriterManager -> GetWriter()");

            if (!File.Exists(p_strDLLFullPath))
            {
                m_objLogFile.Info("WriterManager() -> File does not Exists.");
                return null;
            }


            Assembly l_objAssembly = null;

            try
            {
                // If loading fails, l_objAssembly stays null. The GetTypes call below then throws,
                // that exception is logged as well, and asmTypes stays null, which ends the method
                // at the null check.
                l_objAssembly = System.Reflection.Assembly.LoadFile(p_strDLLFullPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }



            Type[] asmTypes = null;
            try
            {
                asmTypes = l_objAssembly.GetTypes();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }

            // Both the load path and the type-scan path funnel into this single null check.
            if (asmTypes == null)
                return null;

            foreach (Type type in asmTypes)
            {
                try
                {
                    // Only a class with an abstract direct base is accepted, even when
                    // IWriterFactory sits further up the chain.
                    if (type.Name.Equals(FactoryClassName)
                        && type.IsInterface == false
                        && type.IsClass == true && CheckBaseType(type)
                        && type.BaseType != null
                        && type.BaseType.IsAbstract == true)
                    {

                        // The first matching type returns here, even when Process yields null.
                        return Process(type, type.Name, "CreateInstance", p_objParams);

                    }
                }
                catch (Exception ex)
                {
                    // Unlike load errors, only the message is logged for a failing type, and the
                    // scan moves on to the next type.
                    m_objLogFile.Error(ex.Message);
                }
            }

            return null;
        } // End GetWriter
        #endregion // End 

        #region Invoke Method
        /// <summary>
        /// Performs Invoke
        /// </summary>
        /// <param name="p_type"></param>
        /// <param name="className"></param>
        /// <param name="methodName"></param>
        /// <param name="parameterForTheMethod"></param>
        /// <returns></returns>
        private object Process(Type p_type, string className, string methodName,
            object[] parameterForTheMethod)
        {

            m_objLogFile.Info("WriterManager -> Process()");

            object l_objRetunVal = null;

            MethodInfo l_objMethodInfo = null;
            ConstructorInfo l_ConstructorInfo = null;

            object l_TypeInstance = null;
            Type l_Type = p_type;
            Type[] parameterTypes = null;


            try
            {

                // One Type slot per argument. A null argument array throws into the catch, which
                // returns null.
                parameterTypes =
                    new Type[parameterForTheMethod.GetUpperBound(0) + 1];

                int i = 0;
                foreach (object param in parameterForTheMethod)
                {
                    // A null argument leaves a null Type in the array. GetMethod throws
                    // ArgumentNullException for such an element, so the call ends in the catch
                    // with null.
                    if (param != null)
                        parameterTypes[i] = param.GetType();

                    i++;
                }




                l_objMethodInfo = l_Type.GetMethod(methodName, parameterTypes);
                // Without a public parameterless constructor this is null, and the Invoke below
                // throws into the catch.
                l_ConstructorInfo = l_Type.GetConstructor(Type.EmptyTypes);


                l_TypeInstance = l_ConstructorInfo.Invoke(null);


                // If no CreateInstance overload matches the argument types, l_objMethodInfo is
                // null and this throws into the catch.
                l_objRetunVal = l_objMethodInfo.Invoke(l_TypeInstance, parameterForTheMethod);


                return l_objRetunVal;

            }
            catch (Exception e)
            {
                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);

            }
            finally
            {
                l_objMethodInfo = null;
                l_ConstructorInfo = null;
                l_TypeInstance = null;
                l_Type = null;
                parameterTypes = null;
            }
            // Reached only after the catch, so the value is still null here.
            return l_objRetunVal;
        }
        #endregion // Invoke Method
    }
}
