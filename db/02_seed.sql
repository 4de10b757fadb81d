-- Seed data: users, roles, the import screen's metadata, two target objects (contacts, companies)
-- with their import templates, and the import batch size.

-- Time zones and users
INSERT INTO sy_timezone (af_row_id, timezone_id, utc_offset) VALUES (N'tz_ist', N'tz_ist', N'+05:30');
INSERT INTO sy_timezone (af_row_id, timezone_id, utc_offset) VALUES (N'tz_utc', N'tz_utc', N'+00:00');
GO
INSERT INTO sy_usr (af_row_id, user_id, time_zone) VALUES (N'usr_admin', N'admin', N'tz_ist');
INSERT INTO sy_usr (af_row_id, user_id, time_zone) VALUES (N'usr_guest', N'guest', N'tz_utc');
GO
INSERT INTO sy_rol (af_row_id, role_name) VALUES (N'rol_admin', N'Administrator');
INSERT INTO sy_rol (af_row_id, role_name) VALUES (N'rol_guest', N'Guest');
GO
INSERT INTO sy_usr_rol (af_row_id, user_id, role_id) VALUES (N'ur_admin', N'usr_admin', N'rol_admin');
INSERT INTO sy_usr_rol (af_row_id, user_id, role_id) VALUES (N'ur_guest', N'usr_guest', N'rol_guest');
GO

-- Objects
INSERT INTO sy_obj (af_row_id, object_id, object_table) VALUES (N'obj_simple_import', N'simple_import', N'sy_simple_import');
INSERT INTO sy_obj (af_row_id, object_id, object_table) VALUES (N'obj_contacts', N'contacts', N'contacts');
INSERT INTO sy_obj (af_row_id, object_id, object_table) VALUES (N'obj_companies', N'companies', N'companies');
GO

-- Access: admin may do everything; guest may only read contacts and companies (not the import screen)
INSERT INTO sy_obj_acc (af_row_id, role_id, object_id, [read], [create], [edit], [delete]) VALUES (N'acc_admin_simple_import', N'rol_admin', N'simple_import', 1, 1, 1, 1);
INSERT INTO sy_obj_acc (af_row_id, role_id, object_id, [read], [create], [edit], [delete]) VALUES (N'acc_admin_contacts', N'rol_admin', N'contacts', 1, 1, 1, 1);
INSERT INTO sy_obj_acc (af_row_id, role_id, object_id, [read], [create], [edit], [delete]) VALUES (N'acc_admin_companies', N'rol_admin', N'companies', 1, 1, 1, 1);
INSERT INTO sy_obj_acc (af_row_id, role_id, object_id, [read], [create], [edit], [delete]) VALUES (N'acc_guest_contacts', N'rol_guest', N'contacts', 1, 0, 0, 0);
INSERT INTO sy_obj_acc (af_row_id, role_id, object_id, [read], [create], [edit], [delete]) VALUES (N'acc_guest_companies', N'rol_guest', N'companies', 1, 0, 0, 0);
GO

-- Page sets and their members
INSERT INTO sy_pgs (af_row_id, pageset_id, icon) VALUES (N'pgs_simple_import', N'simple_import', N'Images/pageset_import.gif');
INSERT INTO sy_pgs (af_row_id, pageset_id, icon) VALUES (N'pgs_contacts', N'contacts', NULL);
INSERT INTO sy_pgs (af_row_id, pageset_id, icon) VALUES (N'pgs_companies', N'companies', NULL);
GO
INSERT INTO sy_pgs_mem (af_row_id, pageset_id, object_id) VALUES (N'pgm_simple_import', N'pgs_simple_import', N'simple_import');
INSERT INTO sy_pgs_mem (af_row_id, pageset_id, object_id) VALUES (N'pgm_contacts', N'pgs_contacts', N'contacts');
INSERT INTO sy_pgs_mem (af_row_id, pageset_id, object_id) VALUES (N'pgm_companies', N'pgs_companies', N'companies');
GO

-- Pages
INSERT INTO sy_pg (af_row_id, page_id, page_name, object_id, page_table_name, page_desc, multiple_recs_page) VALUES (N'pg_simple_import', N'p_simple_import', N'Import', N'simple_import', N'sy_simple_import', N'Import records from an Excel or CSV file into the selected object. Download its template, fill it in and import it.', 0);
INSERT INTO sy_pg (af_row_id, page_id, page_name, object_id, page_table_name, page_desc, multiple_recs_page) VALUES (N'pg_contacts', N'p_contacts', N'Contacts', N'contacts', N'contacts', NULL, 0);
INSERT INTO sy_pg (af_row_id, page_id, page_name, object_id, page_table_name, page_desc, multiple_recs_page) VALUES (N'pg_companies', N'p_companies', N'Companies', N'companies', N'companies', NULL, 0);
GO

-- Page controls of the import screen
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_simple_import_import_name', N'pg_simple_import', N'import_name', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_simple_import_notes', N'pg_simple_import', N'notes', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_simple_import_target_object', N'pg_simple_import', N'target_object', N'DD', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_simple_import_af_row_id', N'pg_simple_import', N'af_row_id', N'HD', NULL, NULL);
GO

-- Page controls of contacts (company_id is a lookup on companies: bind 1)
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_af_row_id', N'pg_contacts', N'af_row_id', N'HD', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_first_name', N'pg_contacts', N'first_name', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_last_name', N'pg_contacts', N'last_name', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_email', N'pg_contacts', N'email', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_company_id', N'pg_contacts', N'company_id', N'DD', 1, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_amount', N'pg_contacts', N'amount', N'DC', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_active', N'pg_contacts', N'active', N'CB', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_status', N'pg_contacts', N'status', N'TX', NULL, N'New');
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_created_by', N'pg_contacts', N'created_by', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_created_at', N'pg_contacts', N'created_at', N'DT', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_modified_by', N'pg_contacts', N'modified_by', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_modified_at', N'pg_contacts', N'modified_at', N'DT', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_contacts_owner_id', N'pg_contacts', N'owner_id', N'TX', NULL, NULL);
GO

-- Page controls of companies
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_af_row_id', N'pg_companies', N'af_row_id', N'HD', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_company_name', N'pg_companies', N'company_name', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_city', N'pg_companies', N'city', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_created_by', N'pg_companies', N'created_by', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_created_at', N'pg_companies', N'created_at', N'DT', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_modified_by', N'pg_companies', N'modified_by', N'TX', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_modified_at', N'pg_companies', N'modified_at', N'DT', NULL, NULL);
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_attrib_id, control_attrib_type, control_bind_id, default_value) VALUES (N'ctr_companies_owner_id', N'pg_companies', N'owner_id', N'TX', NULL, NULL);
GO

-- Lookups
INSERT INTO sy_bnd (af_row_id, bind_id, bind_table, bind_value, bind_text) VALUES (N'bnd_companies', 1, N'companies', N'af_row_id', N'company_name');
GO

-- Import templates (template_content: the template's header line)
INSERT INTO sy_import_templates (af_row_id, object_id, link, sequence, modified_at, template_content, autoadd_linked_records) VALUES (N'tpl_contacts.xls', N'contacts', N'import.aspx?name=Contacts&file=tpl_contacts.xls', 1, NULL, 0x66697273745f6e616d652c6c6173745f6e616d652c656d61696c2c636f6d70616e795f69642c616d6f756e742c6163746976652c7374617475730d0a, 1);
INSERT INTO sy_import_templates (af_row_id, object_id, link, sequence, modified_at, template_content, autoadd_linked_records) VALUES (N'tpl_contacts.csv', N'contacts', N'import.aspx?name=Contacts&file=tpl_contacts.csv', 2, NULL, 0x66697273745f6e616d652c6c6173745f6e616d652c656d61696c2c636f6d70616e795f69642c616d6f756e742c6163746976652c7374617475730d0a, 1);
INSERT INTO sy_import_templates (af_row_id, object_id, link, sequence, modified_at, template_content, autoadd_linked_records) VALUES (N'tpl_companies.xls', N'companies', N'import.aspx?name=Companies&file=tpl_companies.xls', 3, NULL, 0x636f6d70616e795f6e616d652c636974790d0a, 0);
INSERT INTO sy_import_templates (af_row_id, object_id, link, sequence, modified_at, template_content, autoadd_linked_records) VALUES (N'tpl_companies.csv', N'companies', N'import.aspx?name=Companies&file=tpl_companies.csv', 4, NULL, 0x636f6d70616e795f6e616d652c636974790d0a, 0);
GO

-- Target data
INSERT INTO companies (af_row_id, company_name, city, created_by, created_at, modified_by, modified_at, owner_id) VALUES (N'cmp_acme', N'Acme Corp', N'Springfield', N'usr_admin', NULL, N'usr_admin', NULL, N'usr_admin');
GO

-- Application configuration: import batch size (getAcrMemValue("101", "batch_size")). The import
-- counts inserted rows and lists row errors per update event, and the client raises one event per
-- batch, so each row goes in its own batch.
INSERT INTO sy_acr_mem (af_row_id, acr_id, member_name, member_value) VALUES (N'acr_101_batch_size', N'101', N'batch_size', N'1');
GO
