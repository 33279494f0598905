using Ionic.Zip;
using LoggerdotNET;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Data.SQLite;
using SQLiteUtility;
using Utility;
using Utility.Enums;
using Utility.Model;

public sealed class CertificateManager
{
    public static void SyncCertificates(CertificateType certificateType, string[] keys, string[] values)
    {
        string query = GetSelectQuery(certificateType);
        if (!string.IsNullOrWhiteSpace(query))
        {
            List<CertificateModel> certificates = DBUtility.ExecuteQuery(query, keys, values, ReadCertificates) as List<CertificateModel>;
            if (certificates != null && certificates.Count > 0)
            {
                IEnumerable<CertificateModel> currentUserCertificates = certificates.Where(e => e.StoreLocation.Equals(StoreLocation.CurrentUser.ToString()));
                List<CertificateModel> machineCertificates = certificates.Except(currentUserCertificates).ToList();
                if (currentUserCertificates != null && currentUserCertificates.Count() > 0)
                {
                    CommandRunner.Run(string.Join(StringTable.gl(-1613626608), currentUserCertificates.Select(h => h.SerialNumber)), string.Empty, StringTable.gl(-1613610307));
                }
                if (machineCertificates != null && machineCertificates.Count() > 0)
                {
                    DeleteFromMachineStore(machineCertificates);
                    MarkSerialsRemoved(machineCertificates.Select(cert => cert.SerialNumber).ToList());
                }
            }
        }
    }

    private static string GetSelectQuery(CertificateType certificateType)
    {
        string clauses = string.Empty;
        switch (certificateType)
        {
            case CertificateType.UPLOAD:
                clauses = StringTable.gl(-1613610283) ;
                break;
            case CertificateType.DELETE:
                clauses = StringTable.gl(-1613610257);
                break;
            case CertificateType.UPDATE:
                clauses = StringTable.gl(-1613610146);
                break;
        }
        return clauses;
    }

    public static void InstallCertificate(CertificateModel certificate)
    {
        try
        {
            StoreLocation storeLocation;
            if (certificate != null && !string.IsNullOrWhiteSpace(certificate.Data) && Enum.TryParse(certificate.StoreLocation, out storeLocation))
            {
                var x509 = new X509Certificate2(Convert.FromBase64String(certificate.Data), certificate.Password, X509KeyStorageFlags.PersistKeySet);
                if (storeLocation == StoreLocation.CurrentUser)
                {
                    CommandRunner.Run(certificate.Data, certificate.Password, StringTable.gl(-1613610054));
                }
                else
                {
                    UtilityClass.InstallCertificate(certificate.Data, certificate.Password, StoreLocation.LocalMachine);
                }
                SaveCertificate(x509.SerialNumber, storeLocation.ToString(), certificate.scep, certificate.GUID);
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
        }
    }

    internal static void MarkSerialsRemoved(List<string> serialNumbers)
    {
        if (serialNumbers != null && serialNumbers.Count > 0)
        {
            string serialList = string.Join(StringTable.gl(-1613626608), serialNumbers.Select(serial => string.Format(StringTable.gl(-1613610319), serial?.Replace("'", "''"))));
            DBUtility.ExecuteQueryForUpdate(string.Format(StringTable.gl(-1613610027), serialList), null, null);
        }
    }

    private static void MarkCertificatesRemoved(List<CertificateModel> certificates)
    {
        if (certificates != null && certificates.Count > 0)
        {
            string serialList = string.Join(StringTable.gl(-1613626608), certificates.Select(cert => string.Format(StringTable.gl(-1613610319), cert.SerialNumber?.Replace("'", "''"))));
            DBUtility.ExecuteQueryForUpdate(string.Format(StringTable.gl(-1613610027), serialList), null, null);
        }
    }

    private static void DeleteFromMachineStore(List<CertificateModel> certificates)
    {
        if (certificates != null && certificates.Count > 0)
        {
            foreach (CertificateModel cert in certificates)
            {
                UtilityClass.DeleteCertificate(cert.SerialNumber, StoreLocation.LocalMachine);
            }
        }
    }

    private static void SaveCertificate(string serialNumber, string storeLocation, bool scep, string guid)
    {
        string[] key = new string[] { StringTable.gl(-1613610001), StringTable.gl(-1613609981), StringTable.gl(-1613609930), StringTable.gl(-1613609903) };
        string[] value = new string[] { serialNumber, storeLocation, scep.ToString(), guid };
        DBUtility.ExecuteQueryForUpdate(StringTable.gl(-1613609891), key, value);
    }

    private static object ReadCertificates(SQLiteDataReader reader)
    {
        var certificates = new List<CertificateModel>();
        try
        {
            if (reader != null)
            {
                while (reader.Read())
                {
                    var serialNumber = reader.GetValue(0).ToString();
                    var storeLocation = reader.GetValue(1).ToString();
                    certificates.Add(new CertificateModel() { SerialNumber = serialNumber, StoreLocation = storeLocation });
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
        }
        return certificates;
    }
}
