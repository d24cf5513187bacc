-- Data that the example needs in bunkerBD, after MellaVia.Data/sql/bunkerBD.sql: the tax of a
-- port, the mail templates, and the SharePoint site, library and upload folders (the SharePoint
-- stand-in keeps the site in a local folder; stubs/standins.sh makes its library).
INSERT INTO Parameter (Tipo, Codigo, Valor) VALUES
    ('Impuesto', 'USLGB', '7.25'),
    ('Correo', 'ReceptorError', 'support@mellavia.test'),
    ('Correo', 'SubjectError', 'Certificate error'),
    ('Correo', 'PlantillaError', '<p>The certificate could not be made: <error></p>'),
    ('Correo', 'SubjectPass', 'New password'),
    ('Correo', 'PlantillaPass', '<p>Hello <user>, your new password is <pass></p>'),
    ('SharePoint', 'shareUser', 'certificates@mellavia.test'),
    ('SharePoint', 'sharePass', 'not-checked'),
    ('SharePoint', 'sharePointurl', 'file:///tmp/mellavia/sharepoint/'),
    ('SharePoint', 'ShareLibrary', 'Certificates'),
    ('SharePoint', 'RutaUploadPending', 'Pending Signature'),
    ('SharePoint', 'RutaUploadUnderReview', 'Under Review');
