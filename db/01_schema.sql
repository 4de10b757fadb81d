-- Schema of the import screen's application tables (T-SQL; batches separated by GO).

-- Metadata: objects, page sets, pages and page controls
CREATE TABLE sy_obj (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    object_id nvarchar(50) NOT NULL,
    object_table nvarchar(100) NULL
);
GO
CREATE TABLE sy_pgs (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    pageset_id nvarchar(50) NOT NULL,
    icon nvarchar(255) NULL
);
GO
-- page set members: pageset_id = sy_pgs.af_row_id, object_id = sy_obj.object_id
CREATE TABLE sy_pgs_mem (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    pageset_id nvarchar(50) NOT NULL,
    object_id nvarchar(50) NOT NULL
);
GO
-- page_id = 'p_' + object_id
CREATE TABLE sy_pg (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    page_id nvarchar(50) NOT NULL,
    page_name nvarchar(100) NULL,
    object_id nvarchar(50) NULL,
    page_table_name nvarchar(100) NULL,
    page_desc nvarchar(max) NULL,
    multiple_recs_page bit NULL DEFAULT 0
);
GO
-- page controls: page_id = sy_pg.af_row_id; control_bind_id = sy_bnd.bind_id (NULL when unbound)
CREATE TABLE sy_pg_ctr (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    page_id nvarchar(50) NOT NULL,
    control_attrib_id nvarchar(100) NOT NULL,
    control_attrib_type nvarchar(10) NULL,
    control_bind_id int NULL,
    default_value nvarchar(max) NULL
);
GO
-- lookups: Val = bind_value, Fld = bind_text of bind_table
CREATE TABLE sy_bnd (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    bind_id int NOT NULL,
    bind_table nvarchar(100) NOT NULL,
    bind_value nvarchar(100) NOT NULL,
    bind_text nvarchar(100) NOT NULL
);
GO

-- Users, roles and access
CREATE TABLE sy_timezone (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    timezone_id nvarchar(50) NOT NULL,
    utc_offset nvarchar(10) NULL
);
GO
-- time_zone = sy_timezone.timezone_id
CREATE TABLE sy_usr (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    user_id nvarchar(50) NOT NULL,
    time_zone nvarchar(50) NULL
);
GO
CREATE TABLE sy_rol (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    role_name nvarchar(100) NULL
);
GO
-- user_id = sy_usr.af_row_id, role_id = sy_rol.af_row_id
CREATE TABLE sy_usr_rol (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    user_id nvarchar(50) NOT NULL,
    role_id nvarchar(50) NOT NULL
);
GO
-- role_id = sy_rol.af_row_id, object_id = sy_obj.object_id
CREATE TABLE sy_obj_acc (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    role_id nvarchar(50) NOT NULL,
    object_id nvarchar(50) NOT NULL,
    [read] bit NOT NULL DEFAULT 0,
    [create] bit NOT NULL DEFAULT 0,
    [edit] bit NOT NULL DEFAULT 0,
    [delete] bit NOT NULL DEFAULT 0
);
GO

-- Application settings: configuration members (HDDatabase.getAcrMemValue),
-- application variables "{@var_name}" (security.loadAppVariables), menu clicks (security.logMenuClick)
CREATE TABLE sy_acr_mem (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    acr_id nvarchar(50) NOT NULL,
    member_name nvarchar(100) NOT NULL,
    member_value nvarchar(max) NULL
);
GO
CREATE TABLE sy_app_var (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    var_name nvarchar(100) NOT NULL,
    var_value nvarchar(max) NULL
);
GO
-- user_id = sy_usr.af_row_id, menu_id = the menu link's mn (sy_obj.af_row_id)
CREATE TABLE sy_menu_log (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    user_id nvarchar(50) NULL,
    menu_id nvarchar(50) NULL,
    clicked_at datetime NULL
);
GO

-- Import: templates, import definitions with their files, statistics
-- object_id = sy_obj.object_id
CREATE TABLE sy_import_templates (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    object_id nvarchar(50) NOT NULL,
    link nvarchar(255) NULL,
    sequence int NULL,
    modified_at datetime NULL,
    template_content varbinary(max) NULL,
    autoadd_linked_records bit NULL DEFAULT 0
);
GO
-- target_object = sy_obj.af_row_id
CREATE TABLE sy_simple_import (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    import_name nvarchar(255) NULL,
    notes nvarchar(max) NULL,
    target_object nvarchar(50) NULL,
    import_source_file varbinary(max) NULL,
    file_name nvarchar(255) NULL,
    download_url nvarchar(max) NULL,
    created_by nvarchar(50) NULL,
    created_at datetime NULL,
    modified_by nvarchar(50) NULL,
    modified_at datetime NULL,
    owner_id nvarchar(50) NULL
);
GO
-- object_id = sy_obj.af_row_id, import = sy_simple_import.af_row_id
CREATE TABLE sy_simple_import_statistics (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    object_id nvarchar(50) NULL,
    import nvarchar(50) NULL,
    inserted_records nvarchar(max) NULL,
    updated_records nvarchar(max) NULL,
    deleted_records nvarchar(max) NULL,
    delete_status bit NULL,
    source_count int NULL,
    total_count int NULL,
    errors nvarchar(max) NULL,
    start_time datetime NULL,
    end_time datetime NULL,
    status nvarchar(50) NULL,
    created_by nvarchar(50) NULL,
    created_at datetime NULL,
    modified_by nvarchar(50) NULL,
    modified_at datetime NULL,
    owner_id nvarchar(50) NULL
);
GO
CREATE TABLE sy_documents (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    name nvarchar(255) NULL,
    description nvarchar(max) NULL,
    file_type nvarchar(50) NULL,
    file_size int NULL,
    file_name nvarchar(255) NULL,
    download_url nvarchar(max) NULL,
    created_by nvarchar(50) NULL,
    created_at datetime NULL,
    modified_by nvarchar(50) NULL,
    modified_at datetime NULL,
    owner_id nvarchar(50) NULL
);
GO

-- Page events: page_id = sy_pg.af_row_id; page_event PL/PS/PU (before), PAS/PAU (after), PAD (after delete),
-- event_type 'ad' = advanced (event_function = sy_page_events_advanced.af_row_id),
-- otherwise simple (event_function = my_function_register.id)
CREATE TABLE sy_pg_evnt (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    page_id nvarchar(50) NOT NULL,
    page_event nvarchar(10) NOT NULL,
    event_type nvarchar(10) NULL,
    event_function nvarchar(50) NULL,
    event_ass_cont nvarchar(100) NULL
);
GO
-- advanced method: CustomFunctions/<dll_name>.dll, type <namespace>.<class>, method function_name
CREATE TABLE sy_page_events_advanced (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    dll_name nvarchar(255) NULL,
    [namespace] nvarchar(255) NULL,
    [class] nvarchar(255) NULL,
    function_name nvarchar(255) NULL
);
GO
-- fr_selected_fnExp = my_function.fn_name
CREATE TABLE my_function_register (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    id nvarchar(50) NOT NULL,
    fr_name nvarchar(255) NULL,
    fr_selected_fnExp nvarchar(255) NULL
);
GO
-- parameters of a registered function: id = my_function_register.af_row_id
CREATE TABLE my_fn_register_child (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    id nvarchar(50) NOT NULL,
    param_name nvarchar(100) NULL,
    param_value nvarchar(max) NULL
);
GO
-- fn_type 'expression' or 'function' (VBScript code)
CREATE TABLE my_function (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    fn_name nvarchar(255) NOT NULL,
    fn_type nvarchar(50) NULL,
    fn_code nvarchar(max) NULL
);
GO

-- Target objects of the import
CREATE TABLE companies (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    company_name nvarchar(255) NOT NULL,
    city nvarchar(100) NULL,
    created_by nvarchar(50) NULL,
    created_at datetime NULL,
    modified_by nvarchar(50) NULL,
    modified_at datetime NULL,
    owner_id nvarchar(50) NULL
);
GO
-- company_id = companies.af_row_id
CREATE TABLE contacts (
    af_row_id nvarchar(50) NOT NULL PRIMARY KEY,
    first_name nvarchar(100) NULL,
    last_name nvarchar(100) NOT NULL,
    email nvarchar(255) NULL,
    company_id nvarchar(50) NULL,
    amount decimal(18,2) NULL,
    active bit NULL,
    status nvarchar(20) NULL,
    created_by nvarchar(50) NULL,
    created_at datetime NULL,
    modified_by nvarchar(50) NULL,
    modified_at datetime NULL,
    owner_id nvarchar(50) NULL
);
GO
